/*
 * Type of secret in a crypto object: undefined at zero, then password 1 and passphrase 2.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("EC2F305C-2269-4FEC-AAF2-F5C193112BC5")]
    public enum CryptoObjectType
    {
        CRYPTO_OBJECT_TYPE_UNDEFINED = 0,
        CRYPTO_OBJECT_TYPE_PASSWORD = 1,
        CRYPTO_OBJECT_TYPE_PASSPHRASE = 2
    }
}
