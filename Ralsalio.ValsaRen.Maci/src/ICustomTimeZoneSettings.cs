/*
 * Declares a COM-visible time zone defined by hand: a UTC offset, a flag for observing daylight
 * saving, and a start and an end rule for daylight time. Each rule is built from a month, a week
 * within that month, a day of the week and an hour of the day, so it names a recurring day rather
 * than a fixed date. The offset is the only signed number, so it can be negative.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("C70973FD-5D0E-40B0-8AD5-D9162B82242D")]
    public interface ICustomTimeZoneSettings
    {
        DayInWeek GetDaylightEndDayInWeek();

        uint GetDaylightEndHourOfDay();

        MonthInYear GetDaylightEndMonth();

        uint GetDaylightEndWeekInMonth();

        DayInWeek GetDaylightStartDayInWeek();

        uint GetDaylightStartHourOfDay();

        MonthInYear GetDaylightStartMonth();

        uint GetDaylightStartWeekInMonth();

        bool GetObserveDaylightSavingTime();

        int GetUtcOffsetInQuarter();

        void SetDaylightEndDayInWeek(DayInWeek value);

        void SetDaylightEndHourOfDay(uint value);

        void SetDaylightEndMonth(MonthInYear value);

        void SetDaylightEndWeekInMonth(uint value);

        void SetDaylightStartDayInWeek(DayInWeek value);

        void SetDaylightStartHourOfDay(uint value);

        void SetDaylightStartMonth(MonthInYear value);

        void SetDaylightStartWeekInMonth(uint value);

        void SetObserveDaylightSavingTime(bool value);

        void SetUtcOffsetInQuarter(int value);
    }
}
