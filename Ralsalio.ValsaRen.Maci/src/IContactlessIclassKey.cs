/*
 * Declares a COM-visible contract that pairs a page index with two separate key byte arrays, Key1
 * and Key2, plus string validity start and end dates and a version, each with its own setter and
 * getter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("8F61C2FB-B85F-4632-AF3A-48CCE1DC5E29")]
    public interface IContactlessIclassKey
    {
        void SetPageIndex(uint index);

        uint GetPageIndex();

        void SetKey1(byte[] key);

        byte[] GetKey1();

            void SetKey2(byte[] key);

        byte[] GetKey2();

        void SetValidityStartDate(string validity_start_date);

        String GetValidityStartDate();

        void SetValidityEndDate(string validity_end_date);

        String GetValidityEndDate();

        void SetVersion(uint version);

        uint GetVersion();
    }
}
