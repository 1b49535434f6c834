namespace TallaRen.SmartStationPlugin.Common
{
    /// <summary>
    /// One entry of the recorder's event log, as the recorder gives it: time in milliseconds since
    /// 1970-01-01 UTC, kind ("channelav" or "device"), level (1, 2 or 4), the channel it is about
    /// and its text.
    /// </summary>
    internal sealed class SmartStationEvent
    {
        public string Timestamp { get; set; }

        public string Kind { get; set; }

        public string Level { get; set; }

        public string Channel { get; set; }

        public string Text { get; set; }
    }
}
