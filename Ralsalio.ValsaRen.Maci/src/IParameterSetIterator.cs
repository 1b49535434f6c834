/*
 * Declares a COM-visible forward cursor yielding Parameter values, where HasNext is the check
 * before each Next.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("A7DB3175-DE7F-45C2-B350-1A04D18BFE06")]
    public interface IParameterSetIterator
    {
        bool HasNext();

        Parameter Next();
    }
}
