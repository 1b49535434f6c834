using System.Net;
using System.Net.Sockets;
using GalvoLorController;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Starts controller stand-ins on free ports of 127.0.0.1 and SDKs that talk to them.
    /// </summary>
    internal static class Controllers
    {
        public static ControllerServer Start(ControllerSettings settings = null)
        {
            return new ControllerServer(settings ?? new ControllerSettings());
        }

        /// <summary>
        /// The ip argument lets a test aim the SDK at another address while keeping the server's
        /// port.
        /// </summary>
        public static Sdk Connect(ControllerServer controller, uint password = 0, string ip = "127.0.0.1")
        {
            return new Sdk
            {
                ConnectionProperties = new ConnectionProperties(ip, (ushort) controller.Port, password, 3000, 3000, 3000, 100, 2, 2)
            };
        }
    }
}
