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
                var listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    listener.Stop();
                }
            }
        }
    }
}
