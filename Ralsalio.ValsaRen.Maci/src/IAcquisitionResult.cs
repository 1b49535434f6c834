/*
 * Result of an acquisition: a BiometricStatus code together with a Record.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("21090A38-BD16-4C78-BBFF-5B571AE0C826")]
    public interface IAcquisitionResult
    {
        BiometricStatus GetStatus();
        Record GetRecord();
    }
}
