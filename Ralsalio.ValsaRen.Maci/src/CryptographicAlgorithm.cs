/*
 * Algorithm for a cryptographic operation. DES and triple DES each appear in ECB then CBC mode,
 * taking 0 to 3, and RSA 1024 is 4.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F73000D0-79BC-4CF5-999B-0359823718E7")]
    public enum CryptographicAlgorithm
    {
        DES_ECB_CRYPTO_OPERATION_ALGORITHM = 0,
        DES_CBC_CRYPTO_OPERATION_ALGORITHM = 1,
        TDES_ECB_CRYPTO_OPERATION_ALGORITHM = 2,
        TDES_CBC_CRYPTO_OPERATION_ALGORITHM = 3,
        RSA_1024_CRYPTO_OPERATION_ALGORITHM = 4
    }
}
