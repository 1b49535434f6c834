using System;
using System.Collections.Generic;
using TallaRen.SmartStationPlugin.Settings;

namespace TallaRen.SmartStationPlugin.Common
{
    /// <summary>
    /// The recorder as the elements talk to it. Calls made between CreateConnection and the
    /// disposal of what it returns share one session of the recorder.
    /// </summary>
    internal interface IDvrProxy
    {
        ConnectionProperties ConnectionProperties { get; }

        IDisposable CreateConnection();

        /// <summary>
        /// The archive to play a recording of fromChannel from: the one of toChannel when the
        /// recorder keeps it, else the one of fromChannel.
        /// </summary>
        string SelectCorrectArchiveId(string toChannel, string fromChannel);

        void StartRecord(string cameraId, string channel);

        void StartRecordWithDuration(string cameraId, string channel, TimeSpan duration);

        void StopRecord(string channel);

        /// <summary>
        /// The recorder's clock, in milliseconds since 1970-01-01 UTC.
        /// </summary>
        double GetServerTime();

        bool RecordStatus(string cameraId);

        bool SignalStatus(string channel);

        Dictionary<EChannelResolution, string> GetChannels(string cameraId);

        /// <summary>
        /// How many milliseconds before a recording start the channel keeps; null when it keeps
        /// none.
        /// </summary>
        double? GetPrealarmRecordDuration(string cameraId, string channel);

        /// <summary>
        /// The cameras of the recorder: id and name.
        /// </summary>
        IEnumerable<Tuple<string, string>> GetCameras();
    }
}
