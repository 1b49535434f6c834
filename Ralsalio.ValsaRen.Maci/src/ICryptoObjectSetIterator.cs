/*
 * Declares a COM-visible forward cursor over a CryptoObjectSet, where HasNext is the check before
 * each Next.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("9BEB0726-BF67-4193-8FFE-81EBC972188F")]
    public interface ICryptoObjectSetIterator
    {
        bool HasNext();

        CryptoObject Next();
    }
}
