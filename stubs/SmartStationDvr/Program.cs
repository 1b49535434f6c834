// Stand-in for the SmartStation video recorder (see Dvr.cs): listens on 127.0.0.1, port 8088 or the first argument.
using System;
using System.Threading;

namespace SmartStationDvr
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (var server = new DvrServer(args.Length > 0 ? int.Parse(args[0]) : 8088))
            {
                Console.WriteLine($"SmartStation DVR stand-in on 127.0.0.1:{server.Port}. Cameras: " +
                                  "1 Entrance (1-high, 1-low, prealarm 5 s), 2 Parking (2-high, 2-low), 3 Yard (3-high, no signal).");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
