/*
 * Declares a COM-visible database layout: an ordered list of DatabaseField entries reached by uint
 * index beside a field count, plus a bio data type, minimum and maximum bio data counts and a
 * maximum record id size.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("69C33C19-88D9-4AD3-AECF-D298BE8C6721")]
    public interface IDatabaseFormat
    {
        uint GetFieldsCount();

        DatabaseField GetField(uint index);

        void AddField(DatabaseField field);

        void RemoveField(uint index);

        void SetBioDataType(uint type);

        void SetBioDataMaxCount(uint max);

        void SetBioDataMinCount(uint min);

        void SetRecordIdMaxSize(uint max);

        uint GetBioDataType();

        uint GetBioDataMaxCount();

        uint GetBioDataMinCount();

        uint GetRecordIdMaxSize();
    }
}
