namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// One interval of a logical time zone: the day type, and start and end in milliseconds from midnight (null when unset).
    /// </summary>
    public class LogicalTimeZoneDay
    {
        public EDayType DayType { get; set; }
        public long? Start { get; set; }
        public long? End { get; set; }
    }
}
