namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A time zone of sources.
    /// </summary>
    public class TimeZone : SdkObject
    {
    }
}
