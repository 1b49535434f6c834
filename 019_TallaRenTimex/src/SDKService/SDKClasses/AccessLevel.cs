namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An access level.
    /// </summary>
    public class AccessLevel : SdkObject
    {
    }
}
