// Stand-in for DevExpress XPO's data layer: one in-memory object store per process, shared by all sessions, that
// can be kept in a file so that a program started again sees the same data. It runs no SQL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace DevExpress.Xpo.DB
{
    /// <summary>
    /// The committed objects of the process. Sessions read it and write their changes to it on commit; with a
    /// file opened, every commit rewrites the file.
    /// </summary>
    public sealed class InMemoryDataStore
    {
        private readonly object syncRoot = new object();
        private StoreSnapshot current = new StoreSnapshot(new Dictionary<object, StoredRecord>());
        private int lastOid;
        private long version;

        /// <summary>
        /// The store that sessions created without one use.
        /// </summary>
        public static InMemoryDataStore Default { get; } = new InMemoryDataStore();

        /// <summary>
        /// The file the store is kept in, or null when it lives in memory only.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Keeps the store in the file: reads it when it exists (replacing what the store holds), else starts
        /// empty; from then on each commit is written to it.
        /// </summary>
        public void Open(string fileName)
        {
            lock (syncRoot)
            {
                var path = Path.GetFullPath(fileName);
                if (File.Exists(path))
                {
                    StoreFile file;
                    using (var stream = File.OpenRead(path))
                        file = (StoreFile) new BinaryFormatter().Deserialize(stream);
                    current = new StoreSnapshot(file.Records.ToDictionary(item => item.Key));
                    lastOid = file.LastOid;
                }
                else
                {
                    current = new StoreSnapshot(new Dictionary<object, StoredRecord>());
                    lastOid = 0;
                }
                version++;
                FileName = path;
            }
        }

        /// <summary>
        /// Forgets every object and the file, so the store starts empty (for tests).
        /// </summary>
        public void Reset()
        {
            lock (syncRoot)
            {
                current = new StoreSnapshot(new Dictionary<object, StoredRecord>());
                lastOid = 0;
                version++;
                FileName = null;
            }
        }

        /// <summary>
        /// The committed records; a commit replaces the snapshot, never changes it, so readers need no lock.
        /// </summary>
        internal StoreSnapshot Current => current;

        internal Dictionary<object, StoredRecord> Records => current.Records;

        internal int NextOid()
        {
            lock (syncRoot)
                return ++lastOid;
        }

        /// <summary>
        /// Writes the records of one commit at once and returns the version they carry.
        /// </summary>
        internal long Apply(IReadOnlyCollection<StoredRecord> changed)
        {
            lock (syncRoot)
            {
                var next = new Dictionary<object, StoredRecord>(current.Records);
                version++;
                foreach (var record in changed)
                {
                    record.Version = version;
                    next[record.Key] = record;
                }
                if (FileName != null)
                {
                    var temp = FileName + ".tmp";
                    using (var stream = File.Create(temp))
                        new BinaryFormatter().Serialize(stream, new StoreFile { LastOid = lastOid, Records = next.Values.ToList() });
                    if (File.Exists(FileName))
                        File.Delete(FileName);
                    File.Move(temp, FileName);
                }
                current = new StoreSnapshot(next);
                return version;
            }
        }

        [Serializable]
        private sealed class StoreFile
        {
            public int LastOid;
            public List<StoredRecord> Records;
        }
    }

    /// <summary>
    /// The records of the store at one moment, with an index by class made when first asked for.
    /// </summary>
    internal sealed class StoreSnapshot
    {
        private readonly Lazy<StoredRecord[][]> byClass;

        public StoreSnapshot(Dictionary<object, StoredRecord> records)
        {
            Records = records;
            byClass = new Lazy<StoredRecord[][]>(() => records.Values.GroupBy(item => item.TypeName).Select(group => group.ToArray()).ToArray());
        }

        public Dictionary<object, StoredRecord> Records { get; }

        /// <summary>
        /// The records of the class and its subclasses (classes whose assembly is not loaded are left out).
        /// </summary>
        public IEnumerable<StoredRecord> RecordsOf(Type classType) =>
            byClass.Value.Where(group => group[0].Type != null && classType.IsAssignableFrom(group[0].Type)).SelectMany(group => group);
    }

    /// <summary>
    /// The stored state of one object: its class, key, deletion mark and member values in storage form
    /// (references as StoredRef, many-to-many lists as key arrays, enums as numbers, converted values).
    /// </summary>
    [Serializable]
    internal sealed class StoredRecord
    {
        public string TypeName;
        public object Key;
        public bool Deleted;
        public long Version;
        public Dictionary<string, object> Values = new Dictionary<string, object>();

        [NonSerialized]
        private Type type;

        /// <summary>
        /// The record's class, or null when its assembly is not loaded.
        /// </summary>
        public Type Type => type ?? (type = ResolveType(TypeName));

        public static string GetTypeName(Type type) => $"{type.FullName}, {type.Assembly.GetName().Name}";

        private static Type ResolveType(string typeName)
        {
            var resolved = Type.GetType(typeName, false);
            if (resolved != null)
                return resolved;
            var parts = typeName.Split(new[] { ", " }, 2, StringSplitOptions.None);
            return AppDomain.CurrentDomain.GetAssemblies().Where(item => item.GetName().Name == parts[1])
                .Select(item => item.GetType(parts[0], false)).FirstOrDefault(item => item != null);
        }
    }

    /// <summary>
    /// A stored reference to another object, by key.
    /// </summary>
    [Serializable]
    internal sealed class StoredRef
    {
        public object Key;
    }

    public enum SortingDirection
    {
        Ascending,
        Descending
    }

    /// <summary>
    /// The result of a SQL query: one statement result per select.
    /// </summary>
    public sealed class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet)
        {
            ResultSet = resultSet;
        }

        public SelectStatementResult[] ResultSet { get; }
    }

    public sealed class SelectStatementResult
    {
        public SelectStatementResult(params SelectStatementResultRow[] rows)
        {
            Rows = rows;
        }

        public SelectStatementResultRow[] Rows { get; }
    }

    public sealed class SelectStatementResultRow
    {
        public SelectStatementResultRow(params object[] values)
        {
            Values = values;
        }

        public object[] Values { get; }
    }
}

namespace DevExpress.Xpo.DB.Exceptions
{
    /// <summary>
    /// A SQL statement that the store cannot run; the in-memory store runs none.
    /// </summary>
    public sealed class SqlExecutionErrorException : Exception
    {
        public SqlExecutionErrorException(string sql, string message)
            : base(message)
        {
            Sql = sql;
        }

        public string Sql { get; }
    }
}
