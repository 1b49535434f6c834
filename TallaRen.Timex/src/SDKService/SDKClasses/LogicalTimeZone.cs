namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A logical time zone: its kind and its interval for each day type.
    /// </summary>
    public class LogicalTimeZone : SdkObject
    {
        public string Name { get; set; }
        public EDefaultTimeZoneType TimeZoneType { get; set; }
        public LogicalTimeZoneDay[] Days { get; set; }
    }
}
