/*
 * Time-and-attendance action codes exposed to COM; zero is reserved for an unknown action, and the
 * four actions take 1 through 4.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("F8EF1F06-018A-48B2-BEA6-6983D42F0C2A")]
    public enum AttendanceActionType
    {
        UNKNOWN_ATTENDANCE = 0,
        TLOG_TA_IN = 1,
        TLOG_TA_OUT_DUTY = 2,
        TLOG_TA_IN_DUTY = 3,
        TLOG_TA_OUT = 4,
    }
}
