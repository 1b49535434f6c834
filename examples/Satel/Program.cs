/*
 * Connects to a panel using the optional address, port and user code arguments, and exits with 1
 * if no panel answers. It then prints the panel type and the names of partition 1, zone 1 and
 * output 1. Next it arms partition 1, prints the armed partitions, disarms it and prints them
 * again. Finally it prints the trouble flag and the first five events that ReadEvents returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.SatelPlugin.Common;
using TallaRen.Timex.SatelSdk.Data.Result;
using TallaRen.Timex.SatelSdk.Exceptions;

namespace Satel
{
    /// <summary>
    /// Example: Satel.exe [ip] [port] [user code] - identifies the panel, reads names, arms and disarms partition 1,
    /// then shows the newest events.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            using (var panel = new IntegraSdkContainer())
            {
                panel.IP = args.Length > 0 ? args[0] : "127.0.0.1";
                // int.Parse throws a FormatException for a port or user code that is not a number.
                panel.Port = args.Length > 1 ? int.Parse(args[1]) : 7094;
                panel.UserCode = args.Length > 2 ? int.Parse(args[2]) : 1234;
                if (!panel.CheckConnection())
                {
                    Console.WriteLine("No panel answers at that address.");
                    return 1;
                }
                var version = panel.ReadDeviceType();
                Console.WriteLine($"Panel type {version.Type}, firmware {version.Version}");
                Console.WriteLine($"Partition 1: {panel.ReadPartition(1).Name}; zone 1: {panel.ReadZone(1).Name}; " +
                                  $"output 1: {panel.ReadOutput(1).Name}");
                // A refused arm or disarm ends the run with 1 and skips the reads that follow; if
                // only the disarm is refused, partition 1 stays armed.
                try
                {
                    panel.SetArmInMode0(new List<int> { 1 });
                    // Numbers keeps only the states whose IsSet is true.
                    Console.WriteLine("Armed partitions: " + Numbers(panel.ReadPartitionsArmedReally()));
                    panel.Disarm(new List<int> { 1 });
                }
                catch (CommandRefusedException e)
                {
                    Console.WriteLine(e.Message);
                    return 1;
                }
                Console.WriteLine("Armed partitions after disarming: " + Numbers(panel.ReadPartitionsArmedReally()));
                Console.WriteLine("Troubles: " + panel.HasTroubles());
                // Take(5) keeps the first five events in the order ReadEvents gives them.
                foreach (var e in panel.ReadEvents().Take(5))
                    Console.WriteLine($"Event {e.Index}: {e.Time:yyyy-MM-dd HH:mm} class {e.Class} code {e.Code} " +
                                      $"partition {e.Partition} source {e.Source}{(e.IsRestore ? " (restore)" : "")}");
            }
            return 0;
        }

        /// <summary>
        /// Joins the numbers of the set states, so set states 1 and 3 give "1, 3"; when no state is
        /// set, it returns "none".
        /// </summary>
        private static string Numbers(IEnumerable<Status> states)
        {
            var set = states.Where(s => s.IsSet).Select(s => s.Number).ToList();
            return set.Count == 0 ? "none" : string.Join(", ", set);
        }
    }
}
