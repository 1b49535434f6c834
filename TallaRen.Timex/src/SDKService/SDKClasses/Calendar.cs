namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A calendar of holidays.
    /// </summary>
    public class Calendar : SdkObject
    {
        public CalendarHoliday[] Holidays { get; set; }
    }
}
