/*
 * Finger placement states passed to the FingerEvent delegate. States 0 to 11 are contiguous;
 * UNKNOWN is -1 and lies outside them, so default(FingerEventStatus) is NO_FINGER, not unknown.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("DCBFCD21-BB96-41cf-9990-BEA4BE8E9841")]
    public enum FingerEventStatus
    {
        FINGER_EVENT_UNKNOWN = -1,
        FINGER_EVENT_NO_FINGER = 0,
        FINGER_EVENT_MOVE_FINGER_UP = 1,
        FINGER_EVENT_MOVE_FINGER_DOWN = 2,
        FINGER_EVENT_MOVE_FINGER_LEFT = 3,
        FINGER_EVENT_MOVE_FINGER_RIGHT = 4,
        FINGER_EVENT_PRESS_FINGER_HARDER = 5,
        FINGER_EVENT_LATENT = 6,
        FINGER_EVENT_REMOVE_FINGER = 7,
        FINGER_EVENT_FINGER_OK = 8,
        FINGER_EVENT_FINGER_DETECTED = 9,
        FINGER_EVENT_FINGER_MISPLACED = 10,
        FINGER_EVENT_LIVE_OK = 11
    }
}
