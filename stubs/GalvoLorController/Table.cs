// Part of the GalvoLor controller stand-in (see Controller.cs): one table of fixed-size records in the
// controller's memory, keyed by the record number that the record carries.
using System;
using System.Collections.Generic;
using TallaRen.GalvoLor;

namespace GalvoLorController
{
    internal sealed class Table
    {
        private readonly Func<byte[], int> key;
        private readonly SortedDictionary<int, byte[]> records = new SortedDictionary<int, byte[]>();

        /// <param name="recordSize">The size of a record as the Add command writes it.</param>
        /// <param name="key">Reads the record number out of a record.</param>
        public Table(int recordSize, Func<byte[], int> key)
        {
            RecordSize = recordSize;
            this.key = key;
        }

        public int RecordSize { get; }

        public IEnumerable<byte[]> Records => records.Values;

        public int Count => records.Count;

        /// <summary>
        /// Stores the record, replacing one with the same number; a record of another size is refused.
        /// </summary>
        public void Add(byte[] record)
        {
            if (record.Length != RecordSize)
            {
                throw new GalvoLorException(EErrors.CantAddTable);
            }

            records[key(record)] = record;
        }

        /// <summary>
        /// The record with the number, or null.
        /// </summary>
        public byte[] Find(int number)
        {
            return records.TryGetValue(number, out var record) ? record : null;
        }

        public byte[] Read(int number)
        {
            return Find(number) ?? throw new GalvoLorException(EErrors.NoSuchTableRecordOrTableDeactivated);
        }

        public void Deactivate(int number)
        {
            if (!records.Remove(number))
            {
                throw new GalvoLorException(EErrors.CantDeactiveTableWithSuchNumber);
            }
        }

        public void Clear()
        {
            records.Clear();
        }
    }
}
