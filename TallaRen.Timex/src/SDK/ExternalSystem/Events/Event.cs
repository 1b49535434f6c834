namespace TallaRen.Timex.SDK.ExternalSystem.Events
{
    /// <summary>
    /// An event that an element hands back to the host from GetEvents or GetRealtimeEvents. The
    /// plugins here write their events to the database themselves and hand back none.
    /// </summary>
    public class Event
    {
    }
}
