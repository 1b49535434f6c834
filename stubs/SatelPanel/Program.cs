// Stand-in for an INTEGRA alarm panel (see Panel.cs): listens on 127.0.0.1, port 7094 or the first argument.
using System;
using System.Threading;

namespace SatelPanel
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (var server = new PanelServer(args.Length > 0 ? int.Parse(args[0]) : 7094))
            {
                Console.WriteLine($"INTEGRA panel stand-in on 127.0.0.1:{server.Port}. " +
                                  "User codes: 1234 (partitions 1-4), 5678 (partition 1).");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
