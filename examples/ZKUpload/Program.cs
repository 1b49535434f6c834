/*
 * Runs one ZK upload command for a terminal held in a data store loaded from a file, then prints
 * what the plugged-in device holds afterwards. Main opens the in-memory store and finds the
 * terminal by Name, or creates one with AddTerminal. It plugs a ZKTerminal at that terminal's IP
 * and port and executes ZKUploadCommand in the same unit of work. The exit code is 0 when the
 * command's logger reports success, 1 otherwise, and 2 for too few arguments. Canceler turns
 * Ctrl+C into a cancellation request the command can check.
 */
using System;
using System.Linq;
using System.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Skuds.ZKSoftware.Commands.DataUpload;
using zkemkeeper;

namespace ZKUpload
{
    /// <summary>
    /// ZKUpload data-file terminal-name [full]: uploads the terminal's data from the store kept in the file (full, or
    /// the changes since the last upload) to the stand-in terminal plugged in at its address, and lists what the
    /// terminal got. A store without that terminal is given one at 127.0.0.1:4370 with two employees.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: ZKUpload data-file terminal-name [full]");
                return 2;
            }

            InMemoryDataStore.Default.Open(args[0]);
            using (var uow = new UnitOfWork())
            {
                var terminal = uow.FindObject<Device1XPO>(new BinaryOperator("Name", args[1])) ?? AddTerminal(uow, args[1]);
                // The device is plugged before the command runs and read after it, for the listing
                // below.
                var device = ZKTerminal.Plug(terminal.IP, terminal.Port);
                // Contains looks at every argument, so a terminal or data file named full also
                // switches on full mode.
                var command = new ZKUploadCommand(new Canceler()) { UnitOfWork = uow, Terminal = terminal, ModeOfFullUpload = args.Contains("full") };
                command.Execute();

                // TaskSucceeded is compared with true, so a null result is reported and returned
                // as a failure.
                Console.WriteLine("{0}: {1}", command.LoggerManager.TaskCaption, command.LoggerManager.TaskSucceeded == true ? "done" : "failed");
                command.LoggerManager.ErrorComments.ToList().ForEach(Console.WriteLine);
                foreach (var user in device.Users)
                {
                    Console.WriteLine("user {0} {1}: card {2}, prints {3}, faces {4}, time zones {5}", user.Key, user.Value.Name,
                        user.Value.CardNumber, user.Value.Templates.Count, user.Value.Faces.Count, string.Join(",", user.Value.TimeZones));
                }

                device.TimeZones.ToList().ForEach(zone => Console.WriteLine("time zone {0}: {1}", zone.Key, zone.Value));
                device.Files.Keys.ToList().ForEach(file => Console.WriteLine("file {0}", file));
                return command.LoggerManager.TaskSucceeded == true ? 0 : 1;
            }
        }

        private static Device1XPO AddTerminal(UnitOfWork uow, string name)
        {
            // A terminal created here always gets these fixed values, and one access level with an
            // Always time zone that links it to the two employees below.
            var terminal = new Device1XPO(uow) { Name = name, IP = "127.0.0.1", Port = 4370, TypeInfo = new DeviceTypeInfo1XPO(uow) { Name = "F18" } };
            var level = new UrovenDostupaXPO(uow) { TimeZone = new LogicalTimeZoneXPO(uow) { Name = "Always", TimeZoneType = EDefaultTimeZoneType.Always } };
            level.Devices.Add(terminal);
            foreach (var pin in new[] { 1, 2 })
            {
                var employee = new EmployerXPO(uow) { Pin = pin, LastName = "Employee" + pin, CardNumber = (ulong)(1000 + pin) };
                // The new employee must already hold a print entry with Index 0 for the terminal's
                // AlgoVersion; First throws InvalidOperationException when none matches.
                var print = employee.FingerPrints.First(item => item.Index == 0 && item.AlgoVersion == terminal.AlgoVersion);
                print.IsFingerPrint = true;
                // The template is one byte equal to the pin, so employee 1 gets "AQ==" and card
                // 1001, and employee 2 gets card 1002.
                print.FingerWablon = Convert.ToBase64String(new[] { (byte)pin });
                level.Employees.Add(employee);
            }

            // Committing before returning lets the command's queries in the same unit of work find
            // the new terminal and employees.
            uow.CommitChanges();
            return terminal;
        }

        /// <summary>
        /// Ctrl+C stops the upload.
        /// </summary>
        private sealed class Canceler : ICanceler
        {
            private readonly CancellationTokenSource source = new CancellationTokenSource();

            public Canceler()
            {
                Console.CancelKeyPress += (sender, e) =>
                {
                    // Setting Cancel keeps the process running after Ctrl+C, so the upload can
                    // stop through the token instead of being killed.
                    e.Cancel = true;
                    source.Cancel();
                };
            }

            public bool IsCancellationRequested => source.IsCancellationRequested;

            public void ThrowIfCancellationRequested()
            {
                source.Token.ThrowIfCancellationRequested();
            }

            public void ThrowIfCancellationRequested(int millisecondsTimeout)
            {
                // Waits up to the timeout, returning early once Ctrl+C cancels the token, then
                // throws if it was cancelled; for example, 500 waits half a second unless Ctrl+C
                // comes first.
                source.Token.WaitHandle.WaitOne(millisecondsTimeout);
                ThrowIfCancellationRequested();
            }
        }
    }
}
