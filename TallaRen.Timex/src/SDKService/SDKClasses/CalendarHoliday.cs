using System;

namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A holiday of a calendar.
    /// </summary>
    public class CalendarHoliday
    {
        public DateTime Date { get; set; }
    }
}
