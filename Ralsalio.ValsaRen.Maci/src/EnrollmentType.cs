/*
 * Consolidation choice passed to IBioManager.Acquire; CONSOLIDATED is zero and the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F38D8DEE-1009-4238-AA98-CD861DB9AE01")]
    public enum EnrollmentType
    {
        CONSOLIDATED = 0,
        NOT_CONSOLIDATED = 1
    }
}
