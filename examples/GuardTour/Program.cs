using System;
using System.Linq;
using System.Threading;
using TallaRen.Timex.GuardTourDevicePlugin.Common;
using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using WMWEBUSBLib;

namespace GuardTour
{
    /// <summary>
    /// Example: GuardTour.exe terminal-number distributor [record ...] - plugs in a V4 reader of the stand-in USB
    /// component with that number, distributor and records (e.g. A,0012AB,20240101083000), waits for the poll to
    /// see it, prints its id and records, sets its clock and erases it. The installation's distributor is
    /// GuardTourDistributor of GuardTour.exe.config.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: GuardTour terminal-number distributor [record ...]");
                return 2;
            }

            var number = int.Parse(args[0]);
            var reader = WwusbClass.Reader(200402);
            reader.Termno = number.ToString("D8");
            reader.Parameters[(int)EGuardTourDeviceCommand.V4Distributor] = args[1];
            reader.Records.AddRange(args.Skip(2));
            reader.Attached = true;

            // 003 gives the last six digits of the terminal number as the reader's id.
            var deviceId = (number % 1000000).ToString();
            using (var facade = new GuardTourSdkFacade(new[] { EConnectionType.V4 }, 16))
            {
                if (!SpinWait.SpinUntil(() => facade.IsConnected(deviceId), TimeSpan.FromSeconds(20)))
                {
                    Console.WriteLine("The poll did not see the reader.");
                    return 1;
                }

                try
                {
                    Console.WriteLine($"Reader {facade.GetId()} attached");
                    foreach (var record in facade.GetRecords(deviceId))
                        Console.WriteLine($"{record.Time:yyyy-MM-dd HH:mm:ss} {record.Type} {record.Tag ?? record.Person}");
                    facade.SetDateTime(deviceId, DateTime.Now);
                    Console.WriteLine($"Reader clock: {reader.Clock:yyyy-MM-dd HH:mm:ss}");
                    facade.EraseRecords(deviceId);
                }
                catch (UsbConnectionException e)
                {
                    Console.WriteLine($"Refused: {e.Message}");
                    return 1;
                }

                Console.WriteLine($"Records after erasing: {facade.GetRecords(deviceId).Count}");
            }
            return 0;
        }
    }
}
