/*
 * Declares a COM-visible log entry whose only member reports its EntryType.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("71C343D1-B790-46F4-BA17-B87285EE9F91")]
    public interface ILogEntry
    {
        EntryType GetLogEntryType();
    }
}
