// Stand-in for DevExpress XPO: the rows that criteria are evaluated on.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// The stored objects as a query sees them: the committed store, or (in transaction) the store overlaid
    /// with the records the session's pending changes would write.
    /// </summary>
    internal sealed class DataView
    {
        private readonly Session session;
        private readonly bool inTransaction;
        private readonly StoreSnapshot committed;
        private readonly Dictionary<object, Row> overlay = new Dictionary<object, Row>();

        public DataView(Session session, bool inTransaction)
        {
            this.session = session;
            this.inTransaction = inTransaction;
            committed = session.DataStore.Current;
        }

        public Row Find(object key)
        {
            var item = inTransaction ? session.FindPending(key) : null;
            if (item != null)
                return PendingRow(item);
            return key != null && committed.Records.TryGetValue(key, out var record) && record.Type != null ? new Row(this, record, null) : null;
        }

        public IEnumerable<Row> Rows(Type classType) =>
            committed.RecordsOf(classType)
                .Where(record => !inTransaction || session.FindPending(record.Key) == null)
                .Select(record => new Row(this, record, null))
                .Concat(inTransaction ? session.PendingOf(classType).Select(PendingRow) : Enumerable.Empty<Row>());

        /// <summary>
        /// A pending object's row: the record its changes would write, made when first needed.
        /// </summary>
        private Row PendingRow(XPBaseObject item)
        {
            if (!overlay.TryGetValue(item.Key, out var row))
                overlay[item.Key] = row = new Row(this, session.BuildRecord(item, false), item);
            return row;
        }
    }

    /// <summary>
    /// One stored object in a view; member values come back as the class holds them, references as rows and
    /// association collections as lists of rows.
    /// </summary>
    internal sealed class Row
    {
        public Row(DataView view, StoredRecord record, XPBaseObject theObject)
        {
            View = view;
            Record = record;
            Object = theObject;
            Info = XPClassInfo.GetInfo(record.Type);
        }

        public DataView View { get; }

        public StoredRecord Record { get; }

        /// <summary>
        /// The session's object when the row shows its pending changes.
        /// </summary>
        public XPBaseObject Object { get; }

        public XPClassInfo Info { get; }

        public Type Type => Record.Type;

        public object Key => Record.Key;

        public bool Deleted => Record.Deleted;

        /// <summary>
        /// The value at a dotted member path; "This" is the row itself and "GCRecord" is set for a deleted row.
        /// </summary>
        public object GetValue(string path)
        {
            object current = this;
            foreach (var name in path.Split('.'))
            {
                if (current == null)
                    return null;
                current = current is Row row
                    ? row.GetMember(name)
                    : throw new InvalidOperationException($"The criteria path '{path}' goes through a collection.");
            }
            return current;
        }

        private object GetMember(string name)
        {
            if (name == "This")
                return this;
            if (name == "GCRecord")
                return Deleted ? (object) 1 : null;
            var member = Info.FindMember(name) ?? throw new InvalidOperationException($"{Type.Name} has no stored member '{name}'.");
            if (member.IsKey)
                return Key;
            Record.Values.TryGetValue(name, out var stored);
            if (member.IsAssociationList)
            {
                if (member.IsManyToMany)
                    return (stored as object[] ?? new object[0]).Select(View.Find).Where(row => row != null && !row.Deleted).ToList();
                var partner = member.GetAssociatedMember().Name;
                return View.Rows(member.CollectionElementType)
                    .Where(row => !row.Deleted && row.Record.Values.TryGetValue(partner, out var value) && value is StoredRef reference && Equals(reference.Key, Key))
                    .ToList();
            }
            if (member.IsReference)
                return stored is StoredRef target ? View.Find(target.Key) : null;
            return Session.ConvertFromStorage(member, stored);
        }
    }
}
