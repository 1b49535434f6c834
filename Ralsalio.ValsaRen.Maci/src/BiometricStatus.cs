/*
 * Result codes from biometric operations, returned by IAcquisitionResult among others. Codes 0 to
 * 11 are contiguous with BIO_OK as zero and default, then the set jumps to 34 and 35.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("840776D4-F840-493C-82B5-910313D5A123")]
    public enum BiometricStatus
    {
        BIO_OK = 0,
        BIO_HIT = 1,
        BIO_NO_HIT = 2,
        BIO_LATENT = 3,
        BIO_DB_FULL = 4,
        BIO_DB_EMPTY = 5,
        BIO_BAD_QUALITY = 6,
        BIO_DB_OK = 7,
        BIO_ACTIVATED = 8,
        BIO_NOTACTIVATED = 9,
        BIO_DB_KO = 10,
        BIO_WIEGAND_DATACLOCK_READ_ERROR = 11,
        BIO_FFD = 34,
        BIO_MOIST_FINGER = 35
    }
}
