/*
 * Declares a COM-visible log information object whose only member reports its TerminalClass.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("B0FC9BAB-1C2E-4FEC-89F3-F1538579CEE9")]
    public interface ILogInformation
    {
        TerminalClass GetLogInformationType();
    }
}
