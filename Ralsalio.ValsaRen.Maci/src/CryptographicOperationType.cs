/*
 * Whether a cryptographic operation ciphers data or signs it; ciphering is zero and the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("E0906D72-1569-4F4A-AA3D-FA3FB59A1904")]
    public enum CryptographicOperationType
    {
        CIPHER_CRYPTO_OPERATION_TYPE = 0,
        SIGN_CRYPTO_OPERATION_TYPE = 1
    }
}
