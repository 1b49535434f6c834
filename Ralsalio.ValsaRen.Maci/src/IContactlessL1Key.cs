/*
 * Declares a COM-visible pairing of one key byte array with a sector index, each with its own
 * setter and getter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("C53E50FB-B91E-47A5-A779-99DFC0D1CEF7")]
    public interface IContactlessL1Key
    {
        void SetKey(byte[] key);

        byte[] GetKey();

        void SetSectorIndex(uint sector_index);

        uint GetSectorIndex();
    }
}
