using System.Collections.Generic;
using TallaRen.SmartStationPlugin.Common;

namespace TallaRen.SmartStationPlugin.Settings
{
    /// <summary>
    /// A camera's settings: its name on the recorder, the channels read from it, which of them
    /// records and which plays live, and the prealarm time in milliseconds.
    /// </summary>
    internal sealed class CameraProperties
    {
        public string NameOnDevice { get; set; }

        public EChannelResolution RecordChannel { get; set; }

        public EChannelResolution PlayChannel { get; set; }

        public Dictionary<EChannelResolution, string> Channels { get; set; }

        public double? PrealarmRecordingTime { get; set; }
    }
}
