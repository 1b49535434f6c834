/*
 * Kind of biometric payload; FINGERPRINT is zero and so the default, while no biometric data is 2.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("B09305DF-1156-4EB1-A461-4EEE165185B7")]
    public enum BioDataType
    {
        FINGERPRINT = 0,
        MULTIMODAL_FINGER = 1,
        NO_BIOMETRIC_DATA = 2
    }
}
