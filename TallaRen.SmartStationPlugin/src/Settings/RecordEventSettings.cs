namespace TallaRen.SmartStationPlugin.Settings
{
    /// <summary>
    /// A recording made by a camera: its channel, its start on the recorder's clock and the
    /// prealarm and duration, all in milliseconds.
    /// </summary>
    internal sealed class RecordEventSettings
    {
        public string ChannelId { get; set; }

        public double RecordStartTime { get; set; }

        public double PrealarmRecordDuration { get; set; }

        public double RecordDuration { get; set; }
    }
}
