/*
 * COM-visible on/off switch, with DISABLED as zero and therefore the enum's default value.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("C1F86D0F-EE49-4465-928A-5ED52E3BF239")]
    public enum AdvancedSecurityLevelsCompatibility
    {
        DISABLED = 0,
        ENABLED = 1
    }
}
