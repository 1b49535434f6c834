/*
 * Declares a COM-visible contract of paired setters and getters for one contactless key: a cipher
 * algorithm, a numeric key id, the raw key bytes, validity start and end dates carried as strings,
 * and a uint version.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("F77C3A25-331A-4AC7-BA62-4E00185A62E5")]
    public interface IContactlessDesfireKey
    {
        void SetCipherAlgo(ContactlessCipherAlgo algo);

        ContactlessCipherAlgo GetCipherAlgo();

        void SetKeyId(uint key_id);

        uint GetKeyId();

        void SetKeyValue(byte[] key_value);

        byte[] GetKeyValue();

        void SetValidityStartDate(string validity_start_date);
        
        String GetValidityStartDate();

        void SetValidityEndDate(string validity_end_date);
        
        String GetValidityEndDate();

        void SetVersion(uint version);

        uint GetVersion();
    }
}
