/*
 * Switch, read and set through IBioManager, for exporting fingerprint quality; not exporting is
 * zero and the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("0DDB7E30-EB9F-493C-BE54-738F799D2D14")]
    public enum ExportFingerprintQuality
    {
        DONT_EXPORT_QUALITY = 0,
        EXPORT_QUALITY = 1
    }
}
