namespace TallaRen.SmartStationPlugin.Settings
{
    /// <summary>
    /// The plugin's connection settings: the recorder's address, the port of its XML interface
    /// over HTTP and the port of its RTMP video server.
    /// </summary>
    internal sealed class ConnectionProperties
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public int RtmpPort { get; set; }
    }
}
