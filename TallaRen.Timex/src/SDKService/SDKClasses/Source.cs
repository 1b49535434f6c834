namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A source of events.
    /// </summary>
    public class Source : SdkObject
    {
    }
}
