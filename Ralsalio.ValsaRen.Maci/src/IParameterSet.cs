/*
 * Declares a COM-visible collection of Parameter values looked up, removed and tested by their
 * String key, with count, clear and an iterator.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("75F3B727-E188-438F-9CFA-1EADED47041A")]
    public interface IParameterSet
    {
        void Add(Parameter param);

        String GetParameter(String key);

        bool Remove(String key);

        bool Contains(String key);

        uint Count();

        void Clear();

        ParameterSetIterator Iterator();
    }
}
