// Stand-in for DevExpress XPO: sessions and units of work over the in-memory store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Where a query looks: the committed store only, or the store with this session's unsaved changes.
    /// </summary>
    public enum PersistentCriteriaEvaluationBehavior
    {
        BeforeTransaction,
        InTransaction
    }

    /// <summary>
    /// Holds one instance per stored object it has read, the objects created in it and the changes not yet
    /// committed. Other sessions see those changes only after CommitTransaction. Not thread-safe, like the
    /// original.
    /// </summary>
    public class Session : IDisposable
    {
        private readonly Dictionary<object, XPBaseObject> identityMap = new Dictionary<object, XPBaseObject>();
        private readonly List<XPBaseObject> toSave = new List<XPBaseObject>();
        private readonly HashSet<XPBaseObject> toSaveSet = new HashSet<XPBaseObject>();
        private readonly Dictionary<Type, List<XPBaseObject>> toSaveByClass = new Dictionary<Type, List<XPBaseObject>>();
        private readonly HashSet<XPBaseObject> newObjects = new HashSet<XPBaseObject>();
        private readonly Dictionary<XPBaseObject, long> loadedVersions = new Dictionary<XPBaseObject, long>();
        private readonly List<XPBaseObject> loadedBatch = new List<XPBaseObject>();
        private int loadDepth;

        public Session()
            : this(InMemoryDataStore.Default)
        {
        }

        public Session(InMemoryDataStore dataStore)
        {
            DataStore = dataStore;
        }

        public InMemoryDataStore DataStore { get; }

        public bool IsDisposed { get; private set; }

        public T GetObjectByKey<T>(object id) => (T) GetObjectByKey(typeof(T), id);

        public object GetObjectByKey(Type classType, object id)
        {
            var key = NormalizeKey(classType, id);
            if (identityMap.TryGetValue(key, out var known))
                return classType.IsInstanceOfType(known) ? known : null;
            var record = DataStore.Records.TryGetValue(key, out var found) ? found : null;
            return record?.Type != null && classType.IsAssignableFrom(record.Type) ? Load(record) : null;
        }

        public T FindObject<T>(CriteriaOperator criteria) => FindObject<T>(PersistentCriteriaEvaluationBehavior.BeforeTransaction, criteria);

        public T FindObject<T>(PersistentCriteriaEvaluationBehavior criteriaEvaluationBehavior, CriteriaOperator criteria) =>
            (T) (object) GetObjects(typeof(T), criteria, criteriaEvaluationBehavior == PersistentCriteriaEvaluationBehavior.InTransaction, false, null, 0, 1).FirstOrDefault();

        /// <summary>
        /// The new, changed and deleted objects that the next commit writes.
        /// </summary>
        public ICollection GetObjectsToSave() => toSave.ToList();

        /// <summary>
        /// Whether the object was made in this session and is not in the store yet.
        /// </summary>
        public bool IsNewObject(object theObject) => theObject is XPBaseObject item && newObjects.Contains(item);

        /// <summary>
        /// The in-memory store has no SQL engine, so any statement is refused.
        /// </summary>
        public SelectedData ExecuteQuery(string sql) =>
            throw new SqlExecutionErrorException(sql, "The in-memory XPO store runs no SQL statements.");

        public SelectedData ExecuteQuery(string sql, string[] parameterNames, object[] parameterValues) => ExecuteQuery(sql);

        /// <summary>
        /// Marks the object deleted (it stays in the store, seen only with SelectDeleted), deletes what it
        /// owns through [Aggregated] members and unlinks it from its associations.
        /// </summary>
        public void Delete(object theObject)
        {
            var item = (XPBaseObject) theObject;
            if (item.IsDeleted)
                return;
            item.OnDeleting();
            item.IsDeleted = true;
            MarkChanged(item);
            foreach (var member in item.ClassInfo.Members)
            {
                if (member.IsAssociationList)
                {
                    var list = item.GetAssociationList(member);
                    foreach (var child in list.Objects.ToList())
                    {
                        if (member.IsAggregated)
                            Delete(child);
                        else
                            list.Remove(child);
                    }
                }
                else if (member.IsReference && member.GetValue(item) is XPBaseObject referenced)
                {
                    if (member.IsAggregated)
                        Delete(referenced);
                    else if (member.IsAssociation)
                        referenced.GetLoadedCollection(member.GetAssociatedMember().Name)?.RemoveLinked(item);
                }
            }
            item.OnDeleted();
        }

        /// <summary>
        /// Writes the new, changed and deleted objects to the store in one step.
        /// </summary>
        public virtual void CommitTransaction()
        {
            var saving = new List<XPBaseObject>();
            try
            {
                // OnSaving may change or create objects; they join this commit.
                for (var i = 0; i < toSave.Count; i++)
                {
                    toSave[i].IsSaving = true;
                    saving.Add(toSave[i]);
                    toSave[i].OnSaving();
                }
                var records = saving.Where(item => !(item.IsDeleted && newObjects.Contains(item))).Select(item => BuildRecord(item, true)).ToList();
                var version = DataStore.Apply(records);
                foreach (var item in saving)
                {
                    if (item.IsDeleted && newObjects.Contains(item))
                    {
                        identityMap.Remove(item.Key);
                        continue;
                    }
                    identityMap[item.Key] = item;
                    loadedVersions[item] = version;
                }
                ClearChanges();
            }
            finally
            {
                saving.ForEach(item => item.IsSaving = false);
            }
            saving.ForEach(item => item.OnSaved());
        }

        /// <summary>
        /// Drops the uncommitted changes: new objects are forgotten, changed and deleted ones are read again
        /// from the store.
        /// </summary>
        public virtual void RollbackTransaction()
        {
            var changed = toSave.ToList();
            var created = newObjects.ToList();
            ClearChanges();
            foreach (var item in changed)
            {
                if (created.Contains(item))
                    identityMap.Remove(item.Key);
                else if (DataStore.Records.TryGetValue(item.Key, out var record))
                    Populate(item, record);
            }
            foreach (var item in identityMap.Values)
                item.ResetCollections();
        }

        public void Dispose()
        {
            identityMap.Clear();
            ClearChanges();
            loadedVersions.Clear();
            IsDisposed = true;
        }

        internal void RegisterNew(XPBaseObject item)
        {
            newObjects.Add(item);
            MarkChanged(item);
            if (item is XPObject)
                identityMap[item.Key] = item;
        }

        internal void MarkChanged(XPBaseObject item)
        {
            if (item.Session != this || item.IsLoading || !toSaveSet.Add(item))
                return;
            toSave.Add(item);
            if (!toSaveByClass.TryGetValue(item.GetType(), out var ofClass))
                toSaveByClass[item.GetType()] = ofClass = new List<XPBaseObject>();
            ofClass.Add(item);
        }

        internal bool IsNew(XPBaseObject item) => newObjects.Contains(item);

        internal bool IsDeletedHere(object key) => identityMap.TryGetValue(key, out var item) && item.IsDeleted;

        /// <summary>
        /// The new, changed or deleted object of that key that would reach the store (a new object deleted
        /// again would not), or null.
        /// </summary>
        internal XPBaseObject FindPending(object key) => key != null && identityMap.TryGetValue(key, out var item) && IsPending(item) ? item : null;

        /// <summary>
        /// The pending objects of the class and its subclasses.
        /// </summary>
        internal IEnumerable<XPBaseObject> PendingOf(Type classType) =>
            toSaveByClass.Where(pair => classType.IsAssignableFrom(pair.Key)).SelectMany(pair => pair.Value).Where(IsPending);

        /// <summary>
        /// The objects an association collection of the owner holds: the committed links and this session's
        /// unsaved ones alike. A new owner's collection starts empty and follows each link made to it (Relink).
        /// </summary>
        internal List<XPBaseObject> GetLinkedObjects(XPBaseObject owner, XPMemberInfo member)
        {
            var partner = member.GetAssociatedMember();
            var linked = new List<XPBaseObject>();
            if (newObjects.Contains(owner))
                return linked;
            foreach (var record in DataStore.Current.RecordsOf(member.CollectionElementType))
                if (!record.Deleted && FindPending(record.Key) == null && Links(record, partner, owner.Key))
                    linked.Add(GetObjectFor(record));
            linked.AddRange(PendingOf(member.CollectionElementType).Where(item => !item.IsDeleted && Links(item, partner, owner)).ToList());
            return linked;
        }

        private static bool Links(StoredRecord record, XPMemberInfo partner, object ownerKey) =>
            record.Values.TryGetValue(partner.Name, out var stored)
            && (stored is StoredRef reference ? Equals(reference.Key, ownerKey) : stored is object[] keys && keys.Contains(ownerKey));

        private bool Links(XPBaseObject item, XPMemberInfo partner, XPBaseObject owner)
        {
            if (!partner.IsAssociationList)
                return ReferenceEquals(partner.GetValue(item), owner);
            var list = item.GetLoadedCollection(partner.Name);
            if (list != null && list.IsLoaded)
                return list.Objects.Contains(owner);
            return DataStore.Records.TryGetValue(item.Key, out var record) && Links(record, partner, owner.Key);
        }

        private bool IsPending(XPBaseObject item) => toSaveSet.Contains(item) && !(item.IsDeleted && newObjects.Contains(item));

        private void ClearChanges()
        {
            toSave.Clear();
            toSaveSet.Clear();
            toSaveByClass.Clear();
            newObjects.Clear();
        }

        /// <summary>
        /// The objects of the class (and its subclasses) that fit the criteria, read from the committed store or
        /// from the store with this session's changes, sorted and paged; objects already in the session are
        /// returned as they are, or read again when another session committed a newer state and they hold no
        /// changes.
        /// </summary>
        internal List<XPBaseObject> GetObjects(Type classType, CriteriaOperator criteria, bool inTransaction, bool selectDeleted,
            IEnumerable<SortProperty> sorting, int skip, int top)
        {
            var view = new DataView(this, inTransaction);
            IEnumerable<Row> rows = view.Rows(classType)
                .Where(row => selectDeleted || !(row.Deleted || IsDeletedHere(row.Key)))
                .Where(row => CriteriaEvaluator.Fit(criteria, row))
                .ToList();
            if (sorting != null)
            {
                IOrderedEnumerable<Row> sorted = null;
                foreach (var sort in sorting)
                {
                    Func<Row, object> keySelector = row => CriteriaEvaluator.Evaluate(sort.Property, row);
                    sorted = sorted == null
                        ? sort.Direction == SortingDirection.Ascending ? rows.OrderBy(keySelector, ValueComparer.Instance) : rows.OrderByDescending(keySelector, ValueComparer.Instance)
                        : sort.Direction == SortingDirection.Ascending ? sorted.ThenBy(keySelector, ValueComparer.Instance) : sorted.ThenByDescending(keySelector, ValueComparer.Instance);
                }
                rows = sorted ?? rows;
            }
            if (skip > 0)
                rows = rows.Skip(skip);
            if (top > 0)
                rows = rows.Take(top);
            return rows.Select(row => row.Object ?? GetObjectFor(row.Record)).ToList();
        }

        /// <summary>
        /// The session's instance for a record of the view: the new or changed object itself, or the loaded
        /// one (read again when stale).
        /// </summary>
        private XPBaseObject GetObjectFor(StoredRecord record)
        {
            if (identityMap.TryGetValue(record.Key, out var item))
            {
                if (!toSaveSet.Contains(item) && DataStore.Records.TryGetValue(record.Key, out var stored)
                                               && loadedVersions.TryGetValue(item, out var loaded) && stored.Version > loaded)
                    Populate(item, stored);
                return item;
            }
            return Load(record);
        }

        private XPBaseObject Load(StoredRecord record)
        {
            var item = XPBaseObject.CreateForLoad(this, () => (XPBaseObject) Activator.CreateInstance(record.Type,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null));
            identityMap[record.Key] = item;
            Populate(item, record);
            return item;
        }

        /// <summary>
        /// Fills the object from its record through the property setters, with IsLoading set; OnLoaded runs
        /// once every object read with it is filled.
        /// </summary>
        private void Populate(XPBaseObject item, StoredRecord record)
        {
            loadDepth++;
            try
            {
                item.IsLoading = true;
                item.OnLoading();
                item.ClassInfo.KeyProperty.SetValue(item, record.Key);
                item.IsDeleted = record.Deleted;
                foreach (var member in item.ClassInfo.Members)
                {
                    if (!member.IsPersistent || member.IsKey || member.IsDelayed || !record.Values.TryGetValue(member.Name, out var stored))
                        continue;
                    member.SetValue(item, FromStorage(member, stored));
                }
                item.ResetLoadedState(member => DataStore.Records.TryGetValue(item.Key, out var current)
                                                && current.Values.TryGetValue(member.Name, out var stored)
                    ? FromStorage(member, stored)
                    : null);
                loadedVersions[item] = record.Version;
                loadedBatch.Add(item);
            }
            finally
            {
                loadDepth--;
            }
            if (loadDepth != 0)
                return;
            while (loadedBatch.Count != 0)
            {
                var loaded = loadedBatch[0];
                loadedBatch.RemoveAt(0);
                try
                {
                    loaded.OnLoaded();
                }
                finally
                {
                    loaded.IsLoading = false;
                }
            }
        }

        /// <summary>
        /// The member's value as the class holds it, from its storage form; references are read into this
        /// session.
        /// </summary>
        internal object FromStorage(XPMemberInfo member, object stored)
        {
            if (stored == null)
                return null;
            if (member.IsReference)
            {
                var key = ((StoredRef) stored).Key;
                if (identityMap.TryGetValue(key, out var known))
                    return known;
                return DataStore.Records.TryGetValue(key, out var record) && record.Type != null ? Load(record) : null;
            }
            return ConvertFromStorage(member, stored);
        }

        internal static object ConvertFromStorage(XPMemberInfo member, object stored)
        {
            if (stored == null)
                return null;
            if (member.Converter != null)
                return member.Converter.ConvertFromStorageType(stored);
            var type = Nullable.GetUnderlyingType(member.MemberType) ?? member.MemberType;
            if (type.IsEnum)
                return Enum.ToObject(type, stored);
            return type.IsInstanceOfType(stored) || !(stored is IConvertible) ? stored : Convert.ChangeType(stored, type);
        }

        /// <summary>
        /// The object's state as the store keeps it. Delayed values never read keep their stored value, and so
        /// do many-to-many lists never loaded.
        /// </summary>
        internal StoredRecord BuildRecord(XPBaseObject item, bool forSave)
        {
            var key = item.Key;
            DataStore.Records.TryGetValue(key, out var existing);
            var record = new StoredRecord
            {
                TypeName = StoredRecord.GetTypeName(item.GetType()),
                Key = key,
                Deleted = item.IsDeleted,
                Version = existing?.Version ?? 0
            };
            foreach (var member in item.ClassInfo.Members)
            {
                if (member.IsKey)
                    continue;
                object value;
                if (member.IsAssociationList)
                {
                    if (!member.IsManyToMany)
                        continue;
                    var list = item.GetLoadedCollection(member.Name);
                    if (list == null || !list.IsLoaded)
                    {
                        if (existing != null && existing.Values.TryGetValue(member.Name, out var keys))
                            record.Values[member.Name] = keys;
                        continue;
                    }
                    record.Values[member.Name] = list.Objects.Select(other => other.Key).ToArray();
                    continue;
                }
                if (member.IsDelayed)
                {
                    var holder = item.GetDelayedHolder(member.Name);
                    if (!holder.IsLoaded)
                    {
                        if (existing != null && existing.Values.TryGetValue(member.Name, out var stored))
                            record.Values[member.Name] = stored;
                        continue;
                    }
                    value = holder.LoadedValue;
                }
                else
                    value = member.GetValue(item);
                record.Values[member.Name] = ToStorage(member, value, forSave);
            }
            return record;
        }

        private object ToStorage(XPMemberInfo member, object value, bool forSave)
        {
            if (value == null)
                return null;
            if (member.IsReference)
            {
                var other = (XPBaseObject) value;
                if (forSave && other.Session != this)
                    throw new InvalidOperationException($"{member} refers to an object of another session.");
                return new StoredRef { Key = other.Key };
            }
            if (member.Converter != null)
                return member.Converter.ConvertToStorageType(value);
            return value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
        }

        private static object NormalizeKey(Type classType, object id)
        {
            var keyType = XPClassInfo.GetInfo(classType).KeyProperty.MemberType;
            if (id == null || keyType.IsInstanceOfType(id))
                return id;
            return keyType == typeof(Guid) ? Guid.Parse(id.ToString()) : Convert.ChangeType(id, keyType);
        }
    }

    /// <summary>
    /// A session whose changes are kept until CommitChanges writes them all, or RollbackTransaction drops them.
    /// </summary>
    public class UnitOfWork : Session
    {
        public UnitOfWork()
        {
        }

        public UnitOfWork(InMemoryDataStore dataStore)
            : base(dataStore)
        {
        }

        public void CommitChanges() => CommitTransaction();
    }
}
