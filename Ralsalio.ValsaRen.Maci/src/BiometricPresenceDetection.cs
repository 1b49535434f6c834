/*
 * Presence detection modes whose nonzero members are each one bit (1, 2, 4, 16, 64); IBioManager
 * passes the mode as a plain uint.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F2B3C27E-E8D9-4FE7-B1A1-9FE022949FE3")]
    public enum BiometricPresenceDetection
    {
        DEFAULT_DETECT_MODE = 0,
        VERIF_DETECT_MODE = 1,
        ENROLL_DETECT_MODE = 2,
        WAKEUP_LED_OFF = 4,
        FORCE_FINGER_ON_TOP_DETECT_MODE = 16,
        WAKEUP_LED_ON = 64
    }
}
