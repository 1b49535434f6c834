using System;

namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// The photo taken with an event, as image file bytes.
    /// </summary>
    public class EventPhoto : SdkObject
    {
        public byte[] Photo { get; set; }
    }
}
