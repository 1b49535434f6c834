namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A work schedule with the date it starts on for an employee.
    /// </summary>
    public class ScheduleWithStartDate : SdkObject
    {
    }
}
