using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Timex.Tests
{
    /// <summary>
    /// Free ports for the stand-ins and listeners that tests start. They are taken below the system's
    /// range of ephemeral ports, so that a socket bound to port 0 meanwhile cannot be given the same one.
    /// </summary>
    internal static class Ports
    {
        private static int last = 20000 + new Random().Next(4000) * 2;

        public static int Free()
        {
            while (true)
            {
                var port = Interlocked.Increment(ref last);
                if (IsFree(port))
                {
                    return port;
                }
            }
        }

        /// <summary>
        /// Whether a listener can be started on the port of 127.0.0.1 now.
        /// </summary>
        public static bool IsFree(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
