/*
 * Coder mode for biometric processing; only 0 and 8 are defined, zero being the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("666CD79B-F66A-4761-A83C-7758EB7EF6B5")]
    public enum BiometricCoder
    {
        DEFAULT_CODER_MODE = 0,
        JUVENILE_CODER_MODE = 8
    }
}
