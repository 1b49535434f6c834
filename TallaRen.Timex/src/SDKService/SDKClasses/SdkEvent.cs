using System;

namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// What the event objects of the SDK service share: source, time at the source and in UTC, time zone.
    /// </summary>
    public class SdkEvent : SdkObject
    {
        public Source Source { get; set; }
        public DateTime LocalTime { get; set; }
        public DateTime TimeUTC { get; set; }
        public TimeZone TimeZone { get; set; }
    }
}
