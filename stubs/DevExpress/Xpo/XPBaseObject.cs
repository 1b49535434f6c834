// Stand-in for DevExpress XPO: the base classes of persistent objects, their change events and delayed values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// A persistent object with a key of its own ([Key] member). It belongs to one Session; a new object is
    /// saved with that session's next commit, a loaded one is filled through its property setters while
    /// IsLoading is true.
    /// </summary>
    public abstract class XPBaseObject : INotifyPropertyChanged
    {
        [ThreadStatic]
        private static Session loadingSession;

        private readonly Dictionary<string, XPDelayedProperty> delayedValues = new Dictionary<string, XPDelayedProperty>();
        private readonly Dictionary<string, object> collections = new Dictionary<string, object>();
        private PropertyChangedEventHandler propertyChanged;

        protected XPBaseObject(Session session)
        {
            Session = session ?? throw new ArgumentNullException(nameof(session));
            ClassInfo = XPClassInfo.GetInfo(GetType());
            var forLoad = loadingSession == session;
            loadingSession = null;
            foreach (var member in ClassInfo.Members)
            {
                if (!member.IsDelayed)
                    continue;
                var holder = member.DelayedField == null ? null : (XPDelayedProperty) member.DelayedField.GetValue(this);
                if (holder == null)
                {
                    holder = new XPDelayedProperty();
                    member.DelayedField?.SetValue(this, holder);
                }
                holder.Owner = this;
                holder.Member = member;
                delayedValues[member.Name] = holder;
            }
            if (forLoad)
                return;
            if (this is XPObject created)
                created.Oid = session.DataStore.NextOid();
            session.RegisterNew(this);
            AfterConstruction();
        }

        public event ObjectChangeEventHandler Changed;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add => propertyChanged += value;
            remove => propertyChanged -= value;
        }

        public Session Session { get; }

        public XPClassInfo ClassInfo { get; }

        /// <summary>
        /// True while the session fills the object from the store.
        /// </summary>
        public bool IsLoading { get; internal set; }

        /// <summary>
        /// True while the session writes the object to the store.
        /// </summary>
        public bool IsSaving { get; internal set; }

        public bool IsDeleted { get; internal set; }

        /// <summary>
        /// The key value: Oid for an XPObject, else the [Key] member.
        /// </summary>
        internal object Key => this is XPObject item ? item.Oid : ClassInfo.KeyProperty.GetValue(this);

        /// <summary>
        /// Runs once for an object created in code, never for one loaded from the store.
        /// </summary>
        public virtual void AfterConstruction()
        {
        }

        public void Delete() => Session.Delete(this);

        public XPCollection<T> GetCollection<T>(string propertyName)
        {
            if (collections.TryGetValue(propertyName, out var existing))
                return (XPCollection<T>) existing;
            var member = ClassInfo.FindMember(propertyName);
            if (member == null || !member.IsAssociationList)
                throw new InvalidOperationException($"{GetType().Name}.{propertyName} is not an association collection.");
            var collection = CreateCollection<T>(member);
            collections[propertyName] = collection;
            return collection;
        }

        protected virtual XPCollection<T> CreateCollection<T>(XPMemberInfo property) => new XPCollection<T>(Session, this, property);

        public T GetDelayedPropertyValue<T>(string propertyName) => (T) GetDelayedHolder(propertyName).Value;

        public void SetDelayedPropertyValue<T>(string propertyName, T value)
        {
            var holder = GetDelayedHolder(propertyName);
            var oldValue = holder.Value;
            holder.Value = value;
            OnChanged(propertyName, oldValue, value);
        }

        /// <summary>
        /// Stores the value in the field and reports the change when it differs; returns whether it did.
        /// </summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue))
                return false;
            var oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            OnChanged(propertyName, oldValue, newValue);
            return true;
        }

        /// <summary>
        /// Reports a change of the whole object (ObjectChangeReason.Reset).
        /// </summary>
        protected void OnChanged()
        {
            if (IsLoading)
                return;
            Session.MarkChanged(this);
            RaiseChangeEvent(new ObjectChangeEventArgs(Session, this, ObjectChangeReason.Reset, null, null, null));
        }

        protected void OnChanged(string propertyName) => OnChanged(propertyName, null, null);

        /// <summary>
        /// Marks the object for saving, keeps association collections in step with a changed reference and
        /// raises Changed and PropertyChanged. Changes made while loading are not reported.
        /// </summary>
        protected virtual void OnChanged(string propertyName, object oldValue, object newValue)
        {
            if (IsLoading)
                return;
            Session.MarkChanged(this);
            var member = ClassInfo.FindMember(propertyName);
            if (member != null && member.IsReference && member.IsAssociation)
                Relink(member, oldValue, newValue);
            RaiseChangeEvent(new ObjectChangeEventArgs(Session, this, ObjectChangeReason.PropertyChanged, propertyName, oldValue, newValue));
            RaisePropertyChangedEvent(propertyName);
        }

        protected void RaiseChangeEvent(ObjectChangeEventArgs args) => Changed?.Invoke(this, args);

        protected void RaisePropertyChangedEvent(string propertyName) => propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected internal virtual void OnLoading()
        {
        }

        protected internal virtual void OnLoaded()
        {
        }

        protected internal virtual void OnSaving()
        {
        }

        protected internal virtual void OnSaved()
        {
        }

        protected internal virtual void OnDeleting()
        {
        }

        protected internal virtual void OnDeleted()
        {
        }

        /// <summary>
        /// Moves this object from the old owner's association collection to the new owner's, where those
        /// are loaded; a new owner's collection is always kept, as nothing stored can link to it.
        /// </summary>
        internal void Relink(XPMemberInfo reference, object oldOwner, object newOwner)
        {
            var partner = reference.GetAssociatedMember();
            (oldOwner as XPBaseObject)?.GetLoadedCollection(partner.Name)?.RemoveLinked(this);
            if (!(newOwner is XPBaseObject owner))
                return;
            var list = owner.Session.IsNew(owner) ? owner.GetAssociationList(partner) : owner.GetLoadedCollection(partner.Name);
            list?.Load();
            list?.AddLinked(this);
        }

        internal XPDelayedProperty GetDelayedHolder(string propertyName) =>
            delayedValues.TryGetValue(propertyName, out var holder)
                ? holder
                : throw new InvalidOperationException($"{GetType().Name}.{propertyName} is not a [Delayed] property.");

        internal IXPAssociationList GetLoadedCollection(string propertyName) =>
            collections.TryGetValue(propertyName, out var collection) ? (IXPAssociationList) collection : null;

        internal IXPAssociationList GetAssociationList(XPMemberInfo member)
        {
            var method = typeof(XPBaseObject).GetMethod(nameof(GetCollection)).MakeGenericMethod(member.CollectionElementType);
            return (IXPAssociationList) method.Invoke(this, new object[] { member.Name });
        }

        /// <summary>
        /// Forgets what the association collections and delayed values hold, so they are read again.
        /// </summary>
        internal void ResetLoadedState(Func<XPMemberInfo, object> delayedLoader)
        {
            ResetCollections();
            foreach (var member in ClassInfo.Members)
                if (member.IsDelayed)
                {
                    var forMember = member;
                    delayedValues[member.Name].Reset(() => delayedLoader(forMember));
                }
        }

        internal void ResetCollections()
        {
            foreach (var collection in collections.Values)
                ((IXPAssociationList) collection).Unload();
        }

        internal static T CreateForLoad<T>(Session session, Func<T> create)
        {
            loadingSession = session;
            try
            {
                return create();
            }
            finally
            {
                loadingSession = null;
            }
        }
    }

    /// <summary>
    /// A persistent object whose key is an int Oid that the store hands out when the object is created.
    /// </summary>
    public abstract class XPObject : XPBaseObject
    {
        protected XPObject(Session session)
            : base(session)
        {
        }

        [Key(true)]
        public int Oid { get; internal set; }
    }

    /// <summary>
    /// Holds the value of a [Delayed] property; it is read from the store on first use.
    /// </summary>
    public sealed class XPDelayedProperty
    {
        private object value;
        private Func<object> loader;

        internal XPBaseObject Owner { get; set; }

        internal XPMemberInfo Member { get; set; }

        public bool IsLoaded => loader == null;

        public object Value
        {
            get
            {
                if (loader != null)
                {
                    var load = loader;
                    loader = null;
                    value = load();
                }
                return value;
            }
            set
            {
                var keepsLinks = Owner != null && !Owner.IsLoading && Member.IsReference && Member.IsAssociation;
                var oldValue = keepsLinks ? Value : null;
                loader = null;
                this.value = value;
                if (Owner == null || Owner.IsLoading)
                    return;
                Owner.Session.MarkChanged(Owner);
                if (keepsLinks && !ReferenceEquals(oldValue, value))
                    Owner.Relink(Member, oldValue, value);
            }
        }

        internal object LoadedValue => value;

        internal void Reset(Func<object> load)
        {
            value = null;
            loader = load;
        }
    }

    public enum ObjectChangeReason
    {
        PropertyChanged,
        Reset
    }

    public delegate void ObjectChangeEventHandler(object sender, ObjectChangeEventArgs e);

    public sealed class ObjectChangeEventArgs : EventArgs
    {
        public ObjectChangeEventArgs(Session session, object theObject, ObjectChangeReason reason, string propertyName, object oldValue, object newValue)
        {
            Session = session;
            Object = theObject;
            Reason = reason;
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public Session Session { get; }

        public object Object { get; }

        public ObjectChangeReason Reason { get; }

        public string PropertyName { get; }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
