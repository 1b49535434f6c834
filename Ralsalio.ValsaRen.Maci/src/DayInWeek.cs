/*
 * Weekday numbering from Monday 1 to Sunday 7 with 0 for none, unlike System.DayOfWeek where
 * Sunday is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("7194E457-B132-4B2F-8C6E-EF7E82DFB8DE")]
    public enum DayInWeek
    {
        NO_DAY_IN_WEEK = 0,
        MONDAY = 1,
        TUESDAY = 2,
        WEDNESDAY = 3,
        THURSDAY = 4,
        FRIDAY = 5,
        SATURDAY = 6,
        SUNDAY = 7
    }
}
