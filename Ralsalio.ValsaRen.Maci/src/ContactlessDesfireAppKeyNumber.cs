/*
 * DESFire application key numbers for access rights. The values 0x0 to 0xF cover every four-bit
 * number: 0 is the master application key, 1 to 13 the numbered keys, and 0xE and 0xF the ALWAYS
 * and NEVER rights.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("38EE7AF2-37AC-4C31-8990-90D5CB6D6D15")]
    public enum ContactlessDesfireAppKeyNumber
    {
        ACCESS_RIGHT_MASTER_APP_KEY = 0,
        ACCESS_RIGHT_KEY_1 = 0x1,
        ACCESS_RIGHT_KEY_2 = 0x2,
        ACCESS_RIGHT_KEY_3 = 0x3,
        ACCESS_RIGHT_KEY_4 = 0x4,
        ACCESS_RIGHT_KEY_5 = 0x5,
        ACCESS_RIGHT_KEY_6 = 0x6,
        ACCESS_RIGHT_KEY_7 = 0x7,
        ACCESS_RIGHT_KEY_8 = 0x8,
        ACCESS_RIGHT_KEY_9 = 0x9,
        ACCESS_RIGHT_KEY_10 = 0xA,
        ACCESS_RIGHT_KEY_11 = 0xB,
        ACCESS_RIGHT_KEY_12 = 0xC,
        ACCESS_RIGHT_KEY_13 = 0xD,
        ACCESS_RIGHT_ALWAYS = 0xE,
        ACCESS_RIGHT_NEVER = 0xF
    }
}
