/*
 * Declares a COM-visible read-only pair of log figures, a uint capacity and a uint size.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("34A9B489-3452-4B3B-97DC-5E88DACF80E9")]
    public interface IMa5gLogInformation
    {
        uint GetCapacity();

        uint GetSize();
    }
}
