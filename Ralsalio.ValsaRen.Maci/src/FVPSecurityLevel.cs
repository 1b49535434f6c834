/*
 * FVP security levels; DEFAULT is 65535 rather than zero, so default(FVPSecurityLevel) is
 * STANDARD, and HIGH is 256, below MEDIUM at 512.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("A6115B95-30B5-44BD-9515-F32A4DF86504")]
    public enum FVPSecurityLevel
    {
        FVP_SECURITY_LEVEL_DEFAULT = 65535,
        FVP_SECURITY_LEVEL_STANDARD = 0,
        FVP_SECURITY_LEVEL_HIGH = 256,
        FVP_SECURITY_LEVEL_MEDIUM = 512
    }
}
