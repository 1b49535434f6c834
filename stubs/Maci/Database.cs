// Stand-in for the MACI library's user database classes: records with their data fields and fingerprints,
// sets of them, and the database proxy that stores them on the simulated terminal. Results come back as
// status sets, one status per record or key.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralsalio.ValsaRen.Maci
{
    public class DatabaseProxy
    {
        private readonly string address;

        internal DatabaseProxy(string address)
        {
            this.address = address;
        }

        public void EraseDatabase() => this.Change(terminal => terminal.Users.Clear());

        /// <summary>
        /// Stores each record, replacing the one with the same id.
        /// </summary>
        public StatusSet AddUsers(RecordSet set)
        {
            this.Change(terminal => set.Records.ForEach(record => terminal.Users[record.GetRecordId()] = record.Copy()));
            return new StatusSet(set.Records.Select(record => new Status(record.GetRecordId(), StatusValue.OPERATION_OK)));
        }

        /// <summary>
        /// Every user's record with its id and the data field at this index only.
        /// </summary>
        public RecordSet RetrieveAllPublicFields(uint field_index)
        {
            var set = new RecordSet();
            foreach (var user in SimulatedTerminal.Connected(this.address).Users.Values)
            {
                var record = new Record();
                record.SetRecordId(user.GetRecordId());
                user.Fields.Skip((int)field_index).Take(1).ToList().ForEach(field => record.SetUserDataField(field.Key, field.Value));
                set.Add(record);
            }
            return set;
        }

        /// <summary>
        /// Fills each record of the set with the fields and fingerprints stored under its id.
        /// </summary>
        public StatusSet RetrieveUsers(RecordSet set)
        {
            var users = SimulatedTerminal.Connected(this.address).Users;
            return new StatusSet(set.Records.Select(record =>
            {
                if (!users.TryGetValue(record.GetRecordId(), out var user))
                    return new Status(record.GetRecordId(), StatusValue.TERMINAL_USER_NOT_FOUND_ERROR);
                user.Fields.ToList().ForEach(field => record.SetUserDataField(field.Key, field.Value));
                record.BioData.AddRange(user.BioData);
                return new Status(record.GetRecordId(), StatusValue.OPERATION_OK);
            }));
        }

        private void Change(Action<SimulatedTerminal> change)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
            {
                change(terminal);
                terminal.Save();
            }
        }
    }

    [Serializable]
    public class Record
    {
        private string recordId;

        internal Dictionary<string, byte[]> Fields { get; } = new Dictionary<string, byte[]>();

        internal List<BioData> BioData { get; } = new List<BioData>();

        public string GetRecordId() => this.recordId;

        public void SetRecordId(string recordId) => this.recordId = recordId;

        public byte[] GetUserDataField(string name) => this.Fields.TryGetValue(name, out var value) ? value : null;

        public void SetUserDataField(string name, byte[] value) => this.Fields[name] = value;

        public uint GetBioDataListSize() => (uint)this.BioData.Count;

        public BioData GetBioData(uint index) => this.BioData[(int)index];

        public void AddBioData(BioData bioData) => this.BioData.Add(bioData);

        internal Record Copy()
        {
            var copy = new Record { recordId = this.recordId };
            this.Fields.ToList().ForEach(field => copy.Fields.Add(field.Key, field.Value));
            copy.BioData.AddRange(this.BioData);
            return copy;
        }
    }

    public class RecordSet
    {
        internal List<Record> Records { get; } = new List<Record>();

        public void Add(Record rec) => this.Records.Add(rec);

        public uint Count() => (uint)this.Records.Count;

        public RecordSetIterator Iterator() => new RecordSetIterator(this.Records);
    }

    /// <summary>
    /// The library's iterators: each item once, in order, while HasNext.
    /// </summary>
    public abstract class ItemIterator<T>
    {
        private readonly Queue<T> items;

        internal ItemIterator(IEnumerable<T> items)
        {
            this.items = new Queue<T>(items);
        }

        public bool HasNext() => this.items.Count > 0;

        public T Next() => this.items.Dequeue();
    }

    public class RecordSetIterator : ItemIterator<Record>
    {
        internal RecordSetIterator(IEnumerable<Record> records) : base(records)
        {
        }
    }

    [Serializable]
    public class BioData
    {
        private byte[] data;
        private BioDataFormat format;

        public void SetBioData(byte[] data, BioDataType type, BioDataFormat format)
        {
            this.data = data;
            this.format = format;
        }

        public byte[] GetData() => this.data;

        public BioDataFormat GetFormat() => this.format;
    }

    /// <summary>
    /// The outcome of a call, one status per record or key; the global status is OPERATION_OK only when
    /// every one is.
    /// </summary>
    public class StatusSet
    {
        private readonly List<Status> statuses;

        internal StatusSet(IEnumerable<Status> statuses)
        {
            this.statuses = statuses.ToList();
        }

        public StatusValue GetGlobalStatus() => this.statuses.All(status => status.GetValue() == StatusValue.OPERATION_OK)
            ? StatusValue.OPERATION_OK : StatusValue.OPERATION_ERROR;

        public StatusSetIterator ErrorsIterator() => new StatusSetIterator(this.statuses.Where(status => status.GetValue() != StatusValue.OPERATION_OK));
    }

    public class StatusSetIterator : ItemIterator<Status>
    {
        internal StatusSetIterator(IEnumerable<Status> statuses) : base(statuses)
        {
        }
    }

    public class Status
    {
        private readonly string identifier;
        private readonly StatusValue value;

        internal Status(string identifier, StatusValue value)
        {
            this.identifier = identifier;
            this.value = value;
        }

        public string GetIdentifier() => this.identifier;

        public StatusValue GetValue() => this.value;
    }
}
