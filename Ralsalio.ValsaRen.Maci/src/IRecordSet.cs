/*
 * Declares a COM-visible collection of Record values addressed by string record id, whose Check
 * takes a DatabaseFormat and a maximum record count and returns a StatusSet.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("584A7221-6335-4080-9513-C3B3594873ED")]
    public interface IRecordSet
    {
        void Add(Record rec);

        bool Remove(string recordId);

        bool Contains(string recordId);

        uint Count();

        void Clear();

        Record GetRecord(string recordId);

        StatusSet Check(DatabaseFormat format, uint max_num_records);

        RecordSetIterator Iterator();
    }
}
