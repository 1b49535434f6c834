/*
 * Declares a COM-visible bundle of clock settings: the date and time as a String, separate display
 * formats for date, time and hour, and a TimeZoneSettings object, each with getter and setter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("A8009EC6-2758-419E-808C-AE555DD89FA9")]
    public interface IDateTimeSettings
    {
        DateDisplayFormat GetDateDisplayFormat();

        String GetDateTime();

        TimeHourDisplayFormat GetHourDisplayFormat();

        TimeDisplayFormat GetTimeDisplayFormat();

        TimeZoneSettings GetTimeZone();

        void SetDateDisplayFormat(DateDisplayFormat value);

        void SetDateTime(String value);

        void SetHourDisplayFormat(TimeHourDisplayFormat value);

        void SetTimeDisplayFormat(TimeDisplayFormat value);

        void SetTimeZone(TimeZoneSettings value);
    }
}
