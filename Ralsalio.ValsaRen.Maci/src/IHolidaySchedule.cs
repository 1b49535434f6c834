/*
 * Declares a COM-visible schedule entry made of a uint index, a String name and a TimeRange, each
 * with a getter and a setter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("E04746EB-0A0C-4B46-A29B-4E253D38BBBD")]
    public interface IHolidaySchedule
    {
        uint GetScheduleIndex();

        String GetScheduleName();

        TimeRange GetTimeRange();

        void SetScheduleIndex(uint schedule_index);

        void SetScheduleName(String schedule_name);

        void SetTimeRange(TimeRange time_range);
    }
}
