/*
 * Cipher used for contactless cards; the first, ALGO_CRYPTO1, is zero and thus the default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("945FD5FF-D4C3-4241-8FD6-821288552003")]
    public enum ContactlessCipherAlgo
    {
        ALGO_CRYPTO1 = 0,
        ALGO_LEGACY3DES = 1,
        ALGO_AES128 = 2
    }
}
