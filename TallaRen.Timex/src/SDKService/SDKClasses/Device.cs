namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A device.
    /// </summary>
    public class Device : SdkObject
    {
    }
}
