/*
 * Kinds of contactless and related keys, numbered 0 to 7: MIFARE Classic and AES, DESFire 3DES and
 * AES, iCLASS, L1 site, RSA1024 and USB script keys.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("25537E57-D5E4-47F4-95CF-E3E1962F1F7C")]
    public enum ContactlessKeysType
    {
        MIFARE_CLASSIC_KEYS = 0,
        MIFARE_AES_KEYS = 1,
        MIFARE_DESFIRE_3DES_KEYS = 2,
        MIFARE_DESFIRE_AES_KEYS = 3,
        ICLASS_KEYS = 4,
        L1_SITE_KEYS = 5,
        RSA1024_KEYS = 6,
        USB_SCRIPT_KEY = 7,
    }
}
