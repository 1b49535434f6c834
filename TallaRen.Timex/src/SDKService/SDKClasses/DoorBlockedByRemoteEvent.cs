namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A door blocked by a remote command.
    /// </summary>
    public class DoorBlockedByRemoteEvent : SdkEvent
    {
    }
}
