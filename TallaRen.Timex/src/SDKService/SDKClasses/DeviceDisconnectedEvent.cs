namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A device disconnected.
    /// </summary>
    public class DeviceDisconnectedEvent : SdkEvent
    {
    }
}
