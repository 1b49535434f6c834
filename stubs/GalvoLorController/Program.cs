// Starts the GalvoLor controller stand-in (see Controller.cs) until Enter is pressed (or, with no console, until
// it is stopped). Settings come as name=value arguments: port (default 4001), ip (127.0.0.1), password (0),
// number (1), firmware and hardware (the versions the SDK is made for), server-ip and server-port (where events
// are pushed; none by default).
using System;
using System.Linq;
using System.Net;
using System.Threading;

namespace GalvoLorController
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var values = args.Select(item => item.Split(new[] { '=' }, 2)).ToDictionary(item => item[0], item => item[1]);
            string Value(string name, string fallback) => values.TryGetValue(name, out var value) ? value : fallback;
            var settings = new ControllerSettings
            {
                Ip = IPAddress.Parse(Value("ip", "127.0.0.1")),
                Port = int.Parse(Value("port", "4001")),
                Password = uint.Parse(Value("password", "0")),
                Number = uint.Parse(Value("number", "1")),
                ServerPort = ushort.Parse(Value("server-port", "0"))
            };
            settings.FirmwareVersion = uint.Parse(Value("firmware", settings.FirmwareVersion.ToString()));
            settings.HardwareVersion = uint.Parse(Value("hardware", settings.HardwareVersion.ToString()));
            settings.ServerIp = values.ContainsKey("server-ip") ? IPAddress.Parse(values["server-ip"]) : null;
            using (var server = new ControllerServer(settings))
            {
                Console.WriteLine($"GalvoLor controller {settings.Number} on {settings.Ip}:{server.Port}; Enter stops it.");
                // With no console to read from, it runs until it is stopped.
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
