/*
 * Collects a terminal log through the Sagem plugin into the data model, with the plugin's zone
 * five hours ahead of UTC. The log holds a pass by pin 7, a refusal for unknown pin 9, and a
 * fingerprint attempt by pin 7 that is refused. GetEvents returns nothing itself, yet afterwards
 * the store holds one pass, a worktime timestamp, an area entry and two refusals, and the terminal
 * log is empty.
 */
using System;
using System.Globalization;
using System.Linq;
using DevExpress.Xpo;
using PluginHost;
using TallaRen.Timex.SagemPlugin.Sagem;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Ralsalio.ValsaRen.Maci;
using Xunit;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// Collecting the terminal's log into the data model's events, with the plugin's time zone
    /// ahead of the computer's.
    /// </summary>
    [Collection("DataStore")]
    public class SagemEventsTests : TerminalFixture
    {
        /// <summary>
        /// A fixed UTC+5 offset with no daylight-saving rules.
        /// </summary>
        private static readonly TimeZoneInfo TerminalZone = TimeZoneInfo.CreateCustomTimeZone("UTC+05", TimeSpan.FromHours(5), "UTC+05", "UTC+05");

        [Fact]
        public void PassesAndRefusalsBecomeEventsInTheTerminalsZoneWithWorktimeAndAreaAndTheLogIsCleared()
        {
            AddEmployee(7, "Ivan", "Ivanov");
            Run("synchronize-configuration");
            using (var uow = new UnitOfWork())
            {
                // Sets the plugin's time zone and gives the "Arrival" element an area; both are
                // read back during collection.
                new XPCollection<ExternalSystemPluginXPO>(uow).Single().TimeZone = new TimeZoneXPO(uow) { TimeZoneInfo = TerminalZone };
                Root(uow).Children.Single().Children.Single(item => item.Name == "Arrival").Area = new OblastXPO(uow) { Name = "Office" };
                uow.CommitChanges();
            }
            Terminal.Present("7", 1);
            Terminal.Present("9", 2);
            Terminal.Present("7", 2, new byte[] { 1 });
            // Reads the first record's local time before collection clears the log.
            var time = DateTime.ParseExact(Terminal.Log[0].GetDate(), SimulatedTerminal.DateFormat, CultureInfo.InvariantCulture);

            using (var uow = new UnitOfWork())
            {
                var root = new ElementContainer(Root(uow));
                var plugin = new SagemPlugin();
                plugin.SetConnectionSettings(ConnectionSettings);
                plugin.FillElements(root);
                // The events are stored rather than returned, so the returned sequence is empty.
                Assert.Empty(((ICollectEvents)root.Element).GetEvents(root, DateTime.UtcNow, TerminalZone, null));
            }

            Assert.Empty(Terminal.Log);
            using (var uow = new UnitOfWork())
            {
                var pass = new XPCollection<DostupRazreshenEvent1XPO>(uow).Single();
                // TimeSource keeps the terminal's local time and TimeUTC is five hours earlier; a
                // local 13:00 becomes 08:00 UTC.
                Assert.Equal((7, "Считыватель", AuthType.TimexPass, time, time.AddHours(-5)),
                    (pass.Employer.Pin, pass.Source.Name, pass.Ident, pass.TimeSource, pass.TimeUTC));
                var worktime = new XPCollection<WorktimeEvent2XPO>(uow).Single();
                Assert.Equal(("Arrival", WorktimeEvent2XPO.EEventType.Timestamp, time.AddHours(-5)), (worktime.Source.Name, worktime.EventType, worktime.TimeUTC));
                Assert.Equal("Office", new XPCollection<VhodVOblastEvent1XPO>(uow).Single().Oblast.Name);
                // The area on "Arrival" gives an area-entry event and also becomes the employee's
                // current area.
                Assert.Equal("Office", pass.Employer.Oblast.Name);
                var refusals = new XPCollection<NeizvestniyIdentificatorEvent1XPO>(uow).OrderBy(item => item.Oid).ToList();
                // Ordering by Oid gives creation order: the pin refusal first, then the
                // fingerprint refusal.
                Assert.Equal(new[] { AuthType.TimexPass, AuthType.TimexFingerprint }, refusals.Select(item => item.Ident).ToArray());
                // Refusals have no employee, a valid time, and are not marked realtime.
                Assert.All(refusals, item => Assert.Equal((null, "Считыватель", true, false), (item.Employer, item.Source.Name, item.IsTimeValid, item.IsRealtime)));
            }
        }
    }
}
