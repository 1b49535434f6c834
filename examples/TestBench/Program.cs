/*
 * Drives a test bench from the command line. It reads the bench address, output number, reader
 * number, card and PIN from the arguments, using defaults for any that are missing. It then
 * switches the output on and off and sends the card and the PIN through SimulatorCommunicator. It
 * returns 0, or 1 when any of those four calls throws.
 */
using System;
using System.Net.Sockets;
using TallaRen.GalvoLor.TestHelpers;

namespace TestBench
{
    /// <summary>
    /// Example: TestBench.exe [ip] [output] [reader] [card] [pin] - switches the bench's output on and off, then
    /// sends a 26-bit card and a PIN from the reader (the bench listens on port 49408).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // These parses run before the try, so a bad argument throws out of Main instead of
            // giving exit code 1. The byte is cast to the enum without checking that it names a
            // member.
            var output = (EDeviceSimulatorOutputs)(args.Length > 1 ? byte.Parse(args[1]) : 3);
            var reader = args.Length > 2 ? ushort.Parse(args[2]) : (ushort)1;
            var card = args.Length > 3 ? ulong.Parse(args[3]) : 61455;
            var pin = args.Length > 4 ? ulong.Parse(args[4]) : 4021;
            SimulatorCommunicator.InitSimulatorCommunicator(args.Length > 0 ? args[0] : "127.0.0.1");
            try
            {
                SimulatorCommunicator.ActionOutput(output, EActionOutput.Activate);
                Console.WriteLine($"{output} on");
                SimulatorCommunicator.ActionOutput(output, EActionOutput.Deactivate);
                Console.WriteLine($"{output} off");
                SimulatorCommunicator.SendWiegandData(reader, EWiegandFormat.Card26, card);
                Console.WriteLine($"Reader {reader} sent card {card}");
                SimulatorCommunicator.SendWiegandData(reader, EWiegandFormat.Pin, pin);
                Console.WriteLine($"Reader {reader} sent PIN {pin}");
            }
            catch (SocketException)
            {
                Console.WriteLine("No test bench answers at that address.");
                return 1;
            }
            catch (Exception e)
            {
                Console.WriteLine($"Refused: {e.Message}");
                return 1;
            }
            return 0;
        }
    }
}
