/*
 * Drives the plugin through PluginHost's Program.Run, one command per Run call, against the
 * simulated terminal the fixture plugs in on its own port. Results are checked both in the XPO
 * store and in the terminal's users, schedules, parameters, clock and log. Each test begins with
 * the terminal already added and its connection tested by the fixture, so a body can go straight
 * to import, synchronize-configuration or realtime. Statuses reduces a printed tree to name and
 * status pairs, and Passes folds the stored pass events into one string, so each outcome is
 * compared as text.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Xpo;
using Ralsalio.ValsaRen.Maci;
using Record = Ralsalio.ValsaRen.Maci.Record;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.Operation;
using Xunit;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// The plugin's jobs as PluginHost runs them, against the simulated terminal.
    /// </summary>
    [Collection("DataStore")]
    public class SagemHostTests : TerminalFixture
    {
        [Fact]
        public void FindsThePluginFillsTheTerminalAndTestsItsConnection()
        {
            Assert.StartsWith("Terminal (Device)", Run("elements").output);
            Assert.Contains("Connection is fine.", Run("test-connection").output);

            // Once nothing listens on the port, test-connection must exit with code 1 and name the
            // address and port it tried.
            SimulatedTerminal.Unplug("127.0.0.1", Port);
            var failed = Run("test-connection");
            Assert.Equal(1, failed.code);
            Assert.Contains("No terminal answers at 127.0.0.1:" + Port, failed.output);
        }

        [Fact]
        public void ImportsTheTerminalsUsersAsEmployeesByPinWithCardsExpiryAndFingers()
        {
            // An employee with PIN 8 is already stored, so the import has to match terminal user 8
            // to it by PIN instead of adding a second record: the store ends up with exactly two
            // employees.
            AddEmployee(8, "Petr", "Petrov");
            AddTerminalUser("7", "Ivanov", "Ivan", "12345", "2030-01-31", new byte[] { 1, 2, 3 });
            // A null expiry goes to the terminal as an empty field, and this user has no finger,
            // so the stored employee's finger stays null.
            AddTerminalUser("8", "Petrov", "Petr", "777", null);

            Run("import-data", "Terminal", "{\"ImportEmployees\":true}");

            using (var uow = new UnitOfWork())
            {
                var employees = new XPCollection<EmployerXPO>(uow).OrderBy(item => item.Pin).ToList();
                Assert.Equal(new[] { "7 Ivan Ivanov 12345", "8 Petr Petrov 777" }, employees.Select(item => $"{item.Pin} {item.Name} {item.LastName} {item.CardNumber}"));
                Assert.Equal(new DateTime(2030, 1, 31), employees[0].CardValidEndDate);
                // The template is kept serialized on the employee; deserializing it must give back
                // the bytes and format that were enrolled.
                var finger = Fingerprint.DeserializeFingerprint(employees[0].SagemProps.FirstFingerWablon);
                Assert.Equal(new byte[] { 1, 2, 3 }, finger.Template);
                Assert.Equal(BioDataFormat.BIO_DATA_FORMAT_MO, finger.Type);
                Assert.Null(employees[1].SagemProps.FirstFingerWablon);
            }

            Run("import-data", "Terminal", "{\"ImportEmployees\":false}");
            using (var uow = new UnitOfWork())
                Assert.Equal(2, new XPCollection<EmployerXPO>(uow).Count);
        }

        [Fact]
        public void SynchronizingUploadsEmployeesTimeZonesSettingsClockAndReadsTheKeysAsRegistrationPoints()
        {
            var finger = new Fingerprint { Template = new byte[] { 9, 8, 7 }, Type = BioDataFormat.BIO_DATA_FORMAT_MO };
            AddEmployee(7, "Ivan", "Ivanov", finger);
            // PIN 0 is left out of the upload: only one user reaches the terminal, which Single
            // below checks.
            AddEmployee(0, "No", "Pin");
            int timeZone;
            using (var uow = new TimexUnitOfWork())
            {
                var zone = new LogicalTimeZoneXPO(uow) { Name = "Office" };
                // Bounds are milliseconds from midnight: 9 * 3600000 = 32400000 is 09:00 and 18 *
                // 3600000 is 18:00, the Monday times the terminal's schedule must show.
                zone.Intervals.Add(new LogicalTimeZoneIntervalXPO(uow) { DayType = EDayType.Monday, Start = 9 * 3600000, End = 18 * 3600000 });
                zone.Intervals.Add(new LogicalTimeZoneIntervalXPO(uow) { DayType = EDayType.Holiday, Start = 0, End = 3600000 });
                uow.CommitChanges();
                timeZone = zone.Oid;
            }
            // The clock is put three hours off so that the range check below shows the
            // synchronization set it back to within five seconds.
            Terminal.ClockOffset = TimeSpan.FromHours(-3);

            var tree = Run("synchronize-configuration").output;

            Assert.Contains("    Arrival (RegPoint)", tree);
            Assert.Contains("    Departure (RegPoint)", tree);
            var user = Terminal.Users.Values.Single();
            Assert.Equal(("7", "Ivanov", "Ivan"), (user.GetRecordId(), Text(user, "name"), Text(user, "first_name")));
            Assert.Equal(finger.Template, user.GetBioData(0).GetData());
            var schedule = Terminal.Schedules[(uint)timeZone];
            Assert.Equal("Office", schedule.GetScheduleName());
            Assert.Equal(("09:00", "18:00"), (schedule.GetDaySchedule(ScheduleDay.SCHEDULE_MONDAY).Single().GetStartTime(), schedule.GetDaySchedule(ScheduleDay.SCHEDULE_MONDAY).Single().GetEndTime()));
            // The two T&A mode keys must be written as 1 and 0, and the admin password copied from
            // the system settings the fixture made.
            Assert.Equal(new[] { "1", "0", "4321" }, new[] { SimulatedTerminal.TnaModeKey, SimulatedTerminal.TnaExtendedModeKey, SimulatedTerminal.AdminPasswordKey }.Select(key => Terminal.Parameters[key]));
            Assert.InRange(Terminal.ClockOffset, TimeSpan.FromSeconds(-5), TimeSpan.FromSeconds(5));

            // The terminal itself reports None while the reader and points report Connected, and
            // all three turn Unreachable once the terminal is unplugged.
            Assert.Equal("Terminal None, Считыватель Connected, Arrival Connected, Departure Connected", Statuses(Run("status", "Terminal").output));
            SimulatedTerminal.Unplug("127.0.0.1", Port);
            Assert.Equal("Terminal None, Считыватель Unreachable, Arrival Unreachable, Departure Unreachable", Statuses(Run("status", "Terminal").output));
        }

        [Fact]
        public void ATerminalWithoutTheTnaModesGetsNoModesAndKeepsOneRegistrationPoint()
        {
            Terminal.Parameters.Remove(SimulatedTerminal.TnaModeKey);
            Terminal.Parameters.Remove(SimulatedTerminal.TnaExtendedModeKey);

            // Without the mode keys, the key labels give no registration points of their own: a
            // single one remains under the reader, and every status is None.
            Assert.Equal("Terminal None, Считыватель None, Точка регистрации None", Statuses(Run("synchronize-configuration").output));
            Assert.Equal("4321", Terminal.Parameters[SimulatedTerminal.AdminPasswordKey]);
            Assert.False(Terminal.Parameters.ContainsKey(SimulatedTerminal.TnaModeKey));
        }

        [Fact]
        public void ReconfiguringRereadsTheKeysAndQueuesTheSystemsReconfiguration()
        {
            Run("synchronize-configuration");
            // A third key labelled after the first synchronization must show up only once
            // reconfigure rereads the keys.
            Terminal.Parameters[SimulatedTerminal.KeyLabelPrefix + "3"] = "Lunch";
            // The user's settings of the terminal, which now tell that it has the T&A mode.
            using (var uow = new UnitOfWork())
            {
                Root(uow).UISharedSettings = "{\"TAMode\":true,\"IsTaModeSupported\":true}";
                uow.CommitChanges();
            }

            Assert.Contains("    Lunch (RegPoint)", Run("reconfigure", "Terminal").output);

            using (var uow = new UnitOfWork())
            {
                // Reconfiguring must also queue exactly one operation: a reconfiguration of the
                // external system whose source is the root object.
                var operation = new XPCollection<OperationXPO>(uow).Single();
                Assert.Equal((OperationTypeXPO.ETypes.ExtSysReconfigure, Root(uow).Oid), (operation.Type.Type, operation.Source.Oid));
            }
        }

        [Fact]
        public void RealtimeTakesThePassesMadeWhileItRunsAndCollectingTakesTheRestAndClearsTheLog()
        {
            AddEmployee(7, "Ivan", "Ivanov");
            Run("synchronize-configuration");
            // The first pass is logged with the terminal's clock five minutes behind, before
            // realtime starts, so realtime must not take it, while collecting later does.
            Terminal.ClockOffset = TimeSpan.FromMinutes(-5);
            Terminal.Present("7", 1);
            Terminal.ClockOffset = TimeSpan.Zero;

            // The pass is made once realtime has read the terminal, whatever its start took.
            var output = new PollWriter();
            // Realtime runs on its own task; the test waits up to 30 seconds for its first poll
            // line and shows the output so far if it does not come.
            var realtime = Task.Run(() => Run(output, "realtime", "Terminal", "5"));
            Assert.True(output.Polled.Wait(TimeSpan.FromSeconds(30)), output.ToString());
            // The second pass is made only after that first poll, so it falls within the realtime
            // run.
            Terminal.Present("7", 2);
            Assert.Equal(0, realtime.Result.code);

            Assert.Equal("Departure: Ivanov, realtime", Passes());
            Run("events", "Terminal");
            // Collecting adds only the earlier arrival: two marks and two passes in all, so the
            // departure already taken is not stored again, and the newest stored pass is the
            // collected one.
            Assert.Equal("Arrival, Departure: Ivanov, Ivanov, collected", Passes());
            Assert.Empty(Terminal.Log);
        }

        /// <summary>
        /// The keys of the worktime marks and the employees let in, each as often as stored, and whether
        /// the last pass came in realtime.
        /// </summary>
        private static string Passes()
        {
            using (var uow = new UnitOfWork())
            {
                // Passes go by Oid, so Last is the one stored most recently, and it throws when
                // there is none; mark names are sorted so storage order does not matter. Two marks
                // and two passes by employee A, the newer one collected, give 'Arrival, Departure:
                // A, A, collected'.
                var passes = new XPCollection<DostupRazreshenEvent1XPO>(uow).OrderBy(item => item.Oid).ToList();
                return string.Join(", ", new XPCollection<WorktimeEvent2XPO>(uow).Select(item => item.Source.Name).OrderBy(name => name)) +
                       $": {string.Join(", ", passes.Select(item => item.Employer.LastName))}, {(passes.Last().IsRealtime ? "realtime" : "collected")}";
            }
        }

        /// <summary>
        /// The output of a realtime job, which tells when the job has read the terminal once.
        /// </summary>
        private sealed class PollWriter : System.IO.StringWriter
        {
            /// <summary>
            /// Once set, it stays set, so a wait that begins after the line was written still
            /// returns at once.
            /// </summary>
            public ManualResetEventSlim Polled { get; } = new ManualResetEventSlim();

            public override void WriteLine(string value)
            {
                base.WriteLine(value);
                if (value.EndsWith(" events"))
                    Polled.Set();
            }
        }

        private static string Statuses(string tree)
        {
            // Multiline makes ^ match at each line start. A line with an indented name, a one-word
            // kind in parentheses, ' id ' and a final 'status X' gives 'name X', and the lazy name
            // stops at that kind, so names with spaces survive. For example, '    Arrival
            // (RegPoint) id 3, status Connected' gives 'Arrival Connected'; lines without a status
            // are skipped.
            return string.Join(", ", Regex.Matches(tree, @"^\s*(.+?) \(\w+\) id .*, status (\w+)", RegexOptions.Multiline).Cast<Match>()
                .Select(match => $"{match.Groups[1].Value} {match.Groups[2].Value}"));
        }

        /// <summary>
        /// A user enrolled at the terminal itself, in the fields its database keeps.
        /// </summary>
        private void AddTerminalUser(string id, string name, string firstName, string card, string expiry, byte[] finger = null)
        {
            var record = new Record();
            record.SetRecordId(id);
            record.SetUserDataField("name", Encoding.UTF8.GetBytes(name));
            record.SetUserDataField("first_name", Encoding.UTF8.GetBytes(firstName));
            record.SetUserDataField("card_sn", Encoding.UTF8.GetBytes(card));
            record.SetUserDataField("expiry_date", Encoding.UTF8.GetBytes(expiry ?? string.Empty));
            if (finger != null)
            {
                var bioData = new BioData();
                bioData.SetBioData(finger, BioDataType.FINGERPRINT, BioDataFormat.BIO_DATA_FORMAT_MO);
                record.AddBioData(bioData);
            }
            Terminal.Users[id] = record;
        }

        private static string Text(Record record, string field) => Encoding.UTF8.GetString(record.GetUserDataField(field));
    }
}
