/*
 * Contactless card profile families; DESFIRE is zero and thus the default, and the unknown case is
 * the last value, 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("A2B083A9-9EB4-4153-B7F5-A3090A111F5A")]
    public enum CardProfileType
    {
        DESFIRE_PROFILE = 0,
        MIFARE_PROFILE = 1,
        ICLASS_PROFILE = 2,
        UNKNOWN_PROFILE = 3
    }
}
