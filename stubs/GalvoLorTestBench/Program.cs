// Starts the GalvoLor test bench stand-in (see TestBench.cs) on 127.0.0.1 until Enter is pressed (or, with no
// console, until it is stopped). The first argument is the port (default 49408, the port the test helpers use).
using System;
using System.Net;
using System.Threading;

namespace GalvoLorTestBench
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 49408;
            using (new TestBench(IPAddress.Loopback, port))
            {
                Console.WriteLine($"GalvoLor test bench on 127.0.0.1:{port}; Enter stops it.");
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
