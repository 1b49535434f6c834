/*
 * Declares a COM-visible collection of CryptoObject values with add, remove, membership test,
 * count and clear; Remove and Contains answer with a bool, and Iterator returns a cursor.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("C231A58A-AB1A-4071-977B-3500D4F46391")]
    public interface ICryptoObjectSet
    {
        void Add(CryptoObject crypto_object);

        bool Remove(CryptoObject crypto_object);

        bool Contains(CryptoObject crypto_object);

        uint Count();

        void Clear();

        CryptoObjectSetIterator Iterator();
    }
}
