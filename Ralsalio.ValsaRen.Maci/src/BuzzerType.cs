/*
 * Buzzer setting: zero means no buzzer, and 1 is the only defined type.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("09AA33F9-B286-4D5A-B411-8CF51C32AB4E")]
    public enum BuzzerType
    {
        NO_BUZZER = 0,
        BUZZER_TYPE1 = 1
    }
}
