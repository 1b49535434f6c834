/*
 * Declares a COM-visible key record scoped to a sector number, holding a cipher algorithm, two
 * independent key byte arrays A and B, string validity start and end dates and a version number,
 * all exposed as setter and getter pairs.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("75458E27-2B58-478A-B1D2-831D5601F4B9")]
    public interface IContactlessMifareKey
    {
        void SetSectorNumber(uint sector_number);

        uint GetSectorNumber();

        void SetCipherAlgo(ContactlessCipherAlgo algo);

        ContactlessCipherAlgo GetCipherAlgo();

        void SetKeyA(byte[] key);

        byte[] GetKeyA();

        void SetKeyB(byte[] key);

        byte[] GetKeyB();

        void SetValidityStartDate(string validity_start_date);

        String GetValidityStartDate();

        void SetValidityEndDate(string validity_end_date);

        String GetValidityEndDate();

        void SetVersion(uint version);

        uint GetVersion();
    }
}
