/*
 * Chooses between the MA2G and MA5G protocols for COM clients, with automatic choice at zero as
 * the default value.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("EF74C9DC-649C-4E3F-8221-727D4054E5FF")]
    public enum ApplicationProtocol
    {
        APPLICATION_AUTO = 0,
        APPLICATION_MA2G = 1,
        APPLICATION_MA5G = 2
    }
}
