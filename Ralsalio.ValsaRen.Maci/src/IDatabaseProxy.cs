/*
 * Declares a COM-visible handle to one database, identified by GetDatabaseId. CreateDatabase takes
 * a DatabaseFormat and a maximum person count; batch user calls take a RecordSet or a StringVector
 * of record ids and return a StatusSet, while single-field reads go by user id or user index
 * together with a field index. Capacity queries report used, free and maximum records, and dynamic
 * messages are added, retrieved and removed by record id.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("386CB268-2379-4E45-B361-9DE871E6F25D")]
    public interface IDatabaseProxy
    {
        uint GetDatabaseId();

        void CreateDatabase(DatabaseFormat db_format, uint max_person);

        void DestroyDatabase();

        void EraseDatabase();

        StatusSet AddUsers(RecordSet set);

        StatusSet RemoveUsers(StringVector record_ids);

        StatusSet UpdatePublicFields(RecordSet set);

        byte[] RetrievePublicFieldByUserId(String user_id, uint field_index);

        byte[] RetrievePublicFieldByUserIndex(uint user_index, uint field_index);

        RecordSet RetrieveAllPublicFields(uint field_index);

        Record FindRecord(uint field_index, uint record_offset, byte[] data);

        StatusSet RetrieveUsers(RecordSet set);

        StatusSet UpdateTerminal(RecordSet set);

        uint GetMaxBioDataCount();

        uint GetUsedRecords();

        uint GetFreeRecords();

        uint GetMaxRecords();

        uint GetFieldCount();

        String GetTimestamp();

        bool IsValid();

        DatabaseFormat GetFormat();


        void AddDynamicMessages(DynamicMessageVector set);

        DynamicMessageVector RetrieveDynamicMessages(StringVector record_ids);

        void RemoveDynamicMessages(StringVector record_ids); 

    }
}
