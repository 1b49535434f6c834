// Stand-in for DevExpress XPO: collections of persistent objects, either a query or one side of an association.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// What an association collection offers its owner's session, whatever its element type.
    /// </summary>
    internal interface IXPAssociationList
    {
        bool IsLoaded { get; }

        IEnumerable<XPBaseObject> Objects { get; }

        void Load();

        void Unload();

        bool Remove(XPBaseObject item);

        /// <summary>
        /// Adds an object that the other side already links, when the collection is loaded.
        /// </summary>
        void AddLinked(XPBaseObject item);

        void RemoveLinked(XPBaseObject item);
    }

    /// <summary>
    /// Persistent objects of T. Made with a session it is a query of the committed store (criteria, sorting,
    /// paging, deleted objects on request), read when first used; returned by GetCollection it is one side of
    /// an association and also holds the session's unsaved links. Adding or removing an object of an
    /// association sets or clears its reference (or the other side's collection).
    /// </summary>
    public class XPCollection<T> : IList<T>, IXPAssociationList, IDisposable
    {
        private readonly List<T> items = new List<T>();
        private readonly XPBaseObject owner;
        private readonly XPMemberInfo member;
        private Session session;
        private CriteriaOperator criteria;
        private SortingCollection sorting;
        private bool selectDeleted;
        private int skipReturnedObjects;
        private int topReturnedObjects;

        public XPCollection()
        {
        }

        public XPCollection(Session session)
        {
            this.session = session;
        }

        public XPCollection(Session session, CriteriaOperator criteria)
            : this(session)
        {
            this.criteria = criteria;
        }

        internal XPCollection(Session session, XPBaseObject owner, XPMemberInfo member)
            : this(session)
        {
            this.owner = owner;
            this.member = member;
        }

        public event XPCollectionChangedEventHandler CollectionChanged;

        public Session Session
        {
            get => session;
            set => Reset(ref session, value);
        }

        public CriteriaOperator Criteria
        {
            get => criteria;
            set => Reset(ref criteria, value);
        }

        public SortingCollection Sorting
        {
            get => sorting;
            set => Reset(ref sorting, value);
        }

        public bool SelectDeleted
        {
            get => selectDeleted;
            set => Reset(ref selectDeleted, value);
        }

        public int SkipReturnedObjects
        {
            get => skipReturnedObjects;
            set => Reset(ref skipReturnedObjects, value);
        }

        public int TopReturnedObjects
        {
            get => topReturnedObjects;
            set => Reset(ref topReturnedObjects, value);
        }

        /// <summary>
        /// Removing an object from the collection also deletes it.
        /// </summary>
        public bool DeleteObjectOnRemove { get; set; }

        public bool IsLoaded { get; private set; }

        public int Count
        {
            get
            {
                Load();
                return items.Count;
            }
        }

        bool ICollection<T>.IsReadOnly => false;

        public T this[int index]
        {
            get
            {
                Load();
                return items[index];
            }
            set => throw new NotSupportedException();
        }

        IEnumerable<XPBaseObject> IXPAssociationList.Objects => this.Cast<XPBaseObject>();

        public void Load()
        {
            if (IsLoaded)
                return;
            // A collection made with no session throws here in this stub. DevExpress's
            // parameterless constructor takes XpoDefault.Session instead.
            if (session == null)
                throw new InvalidOperationException("The collection has no Session.");
            var loaded = owner == null
                ? session.GetObjects(typeof(T), criteria, false, selectDeleted, sorting, skipReturnedObjects, topReturnedObjects)
                : session.GetLinkedObjects(owner, member);
            items.Clear();
            items.AddRange(loaded.Cast<T>());
            IsLoaded = true;
        }

        /// <summary>
        /// Reads the collection again, so objects committed by other sessions show.
        /// </summary>
        public void Reload()
        {
            Unload();
            Load();
        }

        public int Add(T newObject)
        {
            Load();
            var index = items.IndexOf(newObject);
            if (index >= 0)
                return index;
            Insert(newObject);
            if (owner != null)
            {
                var child = (XPBaseObject) (object) newObject;
                var partner = member.GetAssociatedMember();
                if (partner.IsAssociationList)
                {
                    session.MarkChanged(owner);
                    session.MarkChanged(child);
                    var other = child.GetAssociationList(partner);
                    other.Load();
                    other.AddLinked(owner);
                }
                else if (!ReferenceEquals(partner.GetValue(child), owner))
                    partner.SetValue(child, owner);
            }
            return items.Count - 1;
        }

        void ICollection<T>.Add(T item) => Add(item);

        public void AddRange(IEnumerable<T> newObjects)
        {
            foreach (var item in newObjects)
                Add(item);
        }

        public bool Remove(T theObject)
        {
            Load();
            if (!Delete(theObject))
                return false;
            if (owner != null)
            {
                var child = (XPBaseObject) (object) theObject;
                var partner = member.GetAssociatedMember();
                if (partner.IsAssociationList)
                {
                    session.MarkChanged(owner);
                    session.MarkChanged(child);
                    var other = child.GetAssociationList(partner);
                    other.Load();
                    other.RemoveLinked(owner);
                }
                else if (ReferenceEquals(partner.GetValue(child), owner))
                    partner.SetValue(child, null);
            }
            if (DeleteObjectOnRemove)
                ((XPBaseObject) (object) theObject).Delete();
            return true;
        }

        bool IXPAssociationList.Remove(XPBaseObject item) => Remove((T) (object) item);

        public bool Contains(T item)
        {
            Load();
            return items.Contains(item);
        }

        public int IndexOf(T item)
        {
            Load();
            return items.IndexOf(item);
        }

        void IList<T>.Insert(int index, T item) => Add(item);

        public void RemoveAt(int index) => Remove(this[index]);

        public void Clear()
        {
            foreach (var item in this)
                Remove(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Load();
            items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Enumerates a copy, so the objects may be changed, deleted or removed on the way.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            Load();
            return items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void IXPAssociationList.Unload() => Unload();

        void IXPAssociationList.AddLinked(XPBaseObject item)
        {
            if (IsLoaded && !items.Contains((T) (object) item))
                Insert((T) (object) item);
        }

        void IXPAssociationList.RemoveLinked(XPBaseObject item)
        {
            if (IsLoaded)
                Delete((T) (object) item);
        }

        /// <summary>
        /// Lets go of the objects read.
        /// </summary>
        public void Dispose() => Unload();

        private void Unload()
        {
            items.Clear();
            IsLoaded = false;
        }

        private void Reset<TValue>(ref TValue field, TValue value)
        {
            field = value;
            Unload();
        }

        private void Insert(T item)
        {
            Raise(XPCollectionChangedType.BeforeAdd, item, items.Count);
            items.Add(item);
            Raise(XPCollectionChangedType.AfterAdd, item, items.Count - 1);
        }

        private bool Delete(T item)
        {
            var index = items.IndexOf(item);
            if (index < 0)
                return false;
            Raise(XPCollectionChangedType.BeforeRemove, item, index);
            items.RemoveAt(index);
            Raise(XPCollectionChangedType.AfterRemove, item, index);
            return true;
        }

        private void Raise(XPCollectionChangedType type, T item, int index) =>
            CollectionChanged?.Invoke(this, new XPCollectionChangedEventArgs(type, item, index));
    }

    public enum XPCollectionChangedType
    {
        BeforeAdd,
        AfterAdd,
        BeforeRemove,
        AfterRemove
    }

    public delegate void XPCollectionChangedEventHandler(object sender, XPCollectionChangedEventArgs e);

    public sealed class XPCollectionChangedEventArgs : EventArgs
    {
        public XPCollectionChangedEventArgs(XPCollectionChangedType collectionChangedType, object changedObject, int newIndex)
        {
            CollectionChangedType = collectionChangedType;
            ChangedObject = changedObject;
            NewIndex = newIndex;
        }

        public XPCollectionChangedType CollectionChangedType { get; }

        public object ChangedObject { get; }

        public int NewIndex { get; }
    }

    /// <summary>
    /// One sort key of a query collection: a member path (or any criteria) and its direction.
    /// </summary>
    public sealed class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction)
            : this(new OperandProperty(propertyName), direction)
        {
        }

        public SortProperty(CriteriaOperator property, SortingDirection direction)
        {
            Property = property;
            Direction = direction;
        }

        public CriteriaOperator Property { get; }

        public SortingDirection Direction { get; }
    }

    public sealed class SortingCollection : List<SortProperty>
    {
        public SortingCollection(params SortProperty[] sortProperties)
            : base(sortProperties)
        {
        }
    }
}
