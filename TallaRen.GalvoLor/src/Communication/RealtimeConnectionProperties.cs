using System.Net;

namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// The endpoint on this computer where controllers push their events, and the number of the
    /// controller whose events one observer gets.
    /// </summary>
    public sealed class RealtimeConnectionProperties
    {
        public IPAddress ServerIp { get; set; }

        public ushort ServerPort { get; set; }

        public uint ControllerNumber { get; set; }
    }
}
