// The GalvoLor SDK's example: connects to the controller at the given address and port (and password) and runs
// a few SDK calls: the descriptor, the clock, the event log, a door opened by command and its event.
using System;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace GalvoLor
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: GalvoLor.exe <controller-ip> <port> [password]");
                return 1;
            }

            IGalvoLor sdk = new Sdk
            {
                ConnectionProperties = new ConnectionProperties(args[0], ushort.Parse(args[1]),
                    args.Length > 2 ? uint.Parse(args[2]) : 0, 3000, 3000, 3000, 1000, 2, 2)
            };
            var descriptor = sdk.GetDescriptor();
            Console.WriteLine($"Controller {descriptor.Number} at {descriptor.IP}:{descriptor.Port}, " +
                              $"firmware {descriptor.FirmwareVersion}, relevant: {sdk.IsRelevanceVersion}");
            Console.WriteLine($"Clock: {sdk.GetTime():yyyy-MM-dd HH:mm:ss}, events in the log: {sdk.ReadEventCount()}");
            sdk.ActionDoor(1, EDoorCommand.Open, 5);
            Console.WriteLine($"Door 1 open: {sdk.CheckOpenDoors()[1]}");
            Console.WriteLine($"Last event: {sdk.ReadEvent(-1)}");
            return 0;
        }
    }
}
