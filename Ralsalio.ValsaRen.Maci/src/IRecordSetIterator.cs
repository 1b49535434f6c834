/*
 * Declares a COM-visible forward cursor yielding Record values, where HasNext is the check before
 * each Next.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("172C96B9-D9BA-4F70-88A6-249E55166EBB")]
    public interface IRecordSetIterator
    {
        bool HasNext();

        Record Next();
    }
}
