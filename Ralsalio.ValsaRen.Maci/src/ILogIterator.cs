/*
 * Declares a COM-visible forward cursor yielding LogEntry values, where HasNext is the check
 * before each Next.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("D5CD9CC1-D187-467F-81E3-294129E24071")]
    public interface ILogIterator
    {
        bool HasNext();

        LogEntry Next();
    }
}
