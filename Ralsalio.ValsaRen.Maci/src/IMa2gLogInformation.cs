/*
 * Declares COM-visible read-only log status: enabled and base state flags, whether a bio events
 * log exists and its line count, the current line index, line size, maximum lines and version.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("F7673A1D-3906-493B-8A05-48E2C90F1097")]
    public interface IMa2gLogInformation
    {
        uint GeBioEventsNumberOfLines();

        bool GetBaseState();

        uint GetCurrentLineIndex();

        bool GetIsBioEventsLogExist();

        bool GetIsLogEnabled();

        uint GetLineSize();

        uint GetMaxNumberOfLines();

        uint GetVersion();
    }
}
