namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A device connected.
    /// </summary>
    public class DeviceConnectedEvent : SdkEvent
    {
    }
}
