/*
 * Runs the panel container over TCP against a PanelServer of its own, pointing the container at
 * the server's Port with user code 1234. Commands go through the container, while the test changes
 * zone violations, states and troubles directly on server.Panel to check that each read reports
 * them. Set reduces a status list to the numbers that are set, and Refused returns the result code
 * a refused command carried, so outcomes compare as plain numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SatelPanel;
using TallaRen.Timex.SatelPlugin.Common;
using TallaRen.Timex.SatelSdk.Data.Result;
using TallaRen.Timex.SatelSdk.Exceptions;
using Xunit;
using ConnectionException = TallaRen.Timex.SDK.ExternalSystem.ConnectionException;

namespace Timex.Tests.Satel
{
    /// <summary>
    /// 010's container over the SDK, against a panel stand-in of its own in each test.
    /// </summary>
    public class IntegraSdkContainerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server; Dispose
        /// releases the container before the server.
        /// </summary>
        private readonly PanelServer server = new PanelServer(0);
        private readonly IntegraSdkContainer panel;

        public IntegraSdkContainerTests()
        {
            panel = new IntegraSdkContainer { IP = "127.0.0.1", Port = server.Port, UserCode = 1234 };
        }

        public void Dispose()
        {
            panel.Dispose();
            server.Dispose();
        }

        private static List<int> L(params int[] numbers) => numbers.ToList();

        /// <summary>
        /// For example, statuses 1 unset, 2 set and 3 set give [2, 3], in list order.
        /// </summary>
        private static List<int> Set(List<Status> states) => states.Where(s => s.IsSet).Select(s => s.Number).ToList();

        private static int Refused(Action command) => Assert.Throws<CommandRefusedException>(command).Result;

        [Fact]
        public void ConnectsAndReadsTheDeviceType()
        {
            Assert.True(panel.CheckConnection());
            Assert.True(panel.IsConnected);
            var version = panel.ReadDeviceType();
            Assert.Equal(3, version.Type);
            Assert.Equal("1.19 2017-06-30", version.Version);
            Assert.True(version.SettingsStoredInFlash);
        }

        [Fact]
        public void RefusesAnAddressWhereNoPanelAnswers()
        {
            // At a port where no panel answers, CheckConnection returns false rather than
            // throwing. The reads do throw: ReadDeviceType the SDK-wide ConnectionException,
            // ReadEvents the panel SDK's own type of that name.
            panel.Port = Ports.Free();
            Assert.False(panel.CheckConnection());
            Assert.False(panel.IsConnected);
            Assert.Throws<ConnectionException>(() => panel.ReadDeviceType());
            Assert.Throws<TallaRen.Timex.SatelSdk.Exceptions.ConnectionException>(() => panel.ReadEvents());
        }

        [Fact]
        public void ArmsInEachModeDisarmsAndClearsTheAlarm()
        {
            // Each mode goes on its own partition, so the lists can tell them apart: all four
            // count as really armed and suppressed-armed, while modes 2 and 3 each have a list of
            // their own.
            panel.SetArmInMode0(L(1));
            panel.SetArmInMode1(L(2));
            panel.SetArmInMode2(L(3));
            panel.SetArmInMode3(L(4));
            Assert.Equal(L(1, 2, 3, 4), Set(panel.ReadPartitionsArmedReally()));
            Assert.Equal(L(1, 2, 3, 4), Set(panel.ReadPartitionsArmedSuppressed()));
            Assert.Equal(L(3), Set(panel.ReadPartitionsArmedInMode2()));
            Assert.Equal(L(4), Set(panel.ReadPartitionsArmedInMode3()));

            // The violation shows as a zone alarm and an alarm of partition 1; clearing that alarm
            // keeps the zone in alarm memory.
            server.Panel.SetZoneViolated(2, true);
            Assert.Equal(L(2), Set(panel.ReadZonesAlarm()));
            Assert.Equal(L(1), Set(panel.ReadPartitionsAlarm()));
            panel.ClearAlarm(L(1));
            Assert.Empty(Set(panel.ReadPartitionsAlarm()));
            Assert.Equal(L(2), Set(panel.ReadZonesAlarmMemory()));

            // Disarming 1, 3 and 4 leaves 2 armed, and clearing the alarm of partition 1 once it
            // is disarmed also empties the zone alarm memory.
            panel.Disarm(L(1, 3, 4));
            Assert.Equal(L(2), Set(panel.ReadPartitionsArmedReally()));
            Assert.Empty(Set(panel.ReadPartitionsArmedInMode2()));
            panel.ClearAlarm(L(1));
            Assert.Empty(Set(panel.ReadZonesAlarmMemory()));
        }

        [Fact]
        public void BypassesZonesSwitchesOutputsAndSetsTheClock()
        {
            // Bypassing 3 and 12 and then unbypassing 3 leaves 12; outputs 1 and 4 on and then 1
            // off leave 4.
            panel.ZonesBypass(L(3, 12));
            panel.ZonesUnbypass(L(3));
            Assert.Equal(L(12), Set(panel.ReadZonesBypass()));
            panel.OutputsOn(L(1, 4));
            panel.OutputsOff(L(1));
            Assert.Equal(L(4), Set(panel.ReadOutputsState()));
            var time = new DateTime(2021, 3, 4, 5, 6, 7);
            panel.SynchronizeTime(time);
            // The server's clock may have run on after being set, so up to five seconds past the
            // set time is accepted.
            Assert.InRange(server.Panel.Clock - time, TimeSpan.Zero, TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void RefusesAWrongCodeAMissingCodeAndWhatTheUserMayNotDo()
        {
            panel.UserCode = 4321;
            Assert.Equal(0x01, Refused(() => panel.SetArmInMode0(L(1))));
            Assert.Empty(Set(panel.ReadPartitionsArmedReally()));

            panel.UserCode = 5678; // partition 1 only
            Assert.Equal(0x02, Refused(() => panel.SetArmInMode0(L(2))));
            Assert.Equal(0x02, Refused(() => panel.ZonesBypass(L(9))));

            server.Panel.SetZoneViolated(5, true);
            // While zone 5 is violated, arming partition 1 is refused with 0x11. Once the zone is
            // bypassed, arming goes through, the partition is listed as having violated zones, and
            // no zone alarm is raised.
            Assert.Equal(0x11, Refused(() => panel.SetArmInMode0(L(1))));
            panel.ZonesBypass(L(5));
            panel.SetArmInMode0(L(1));
            Assert.Equal(L(1), Set(panel.ReadPartitionsArmedReally()));
            Assert.Equal(L(1), Set(panel.ReadPartitionWithViolatedZones()));
            Assert.Empty(Set(panel.ReadZonesAlarm()));

            panel.UserCode = null;
            // With no user code at all, the container fails with InvalidOperationException rather
            // than a panel refusal.
            Assert.Throws<InvalidOperationException>(() => panel.OutputsOn(L(1)));
        }

        [Fact]
        public void ReadsTheEventLogNewestFirstAndFromAnIndex()
        {
            var time = new DateTime(DateTime.Now.Year, 1, 2, 3, 4, 0);
            panel.SynchronizeTime(time);
            panel.SetArmInMode0(L(2));
            panel.ZonesBypass(L(9));
            panel.ZonesUnbypass(L(9));

            // Three commands after the clock setting leave four events, read newest first with
            // indexes 3, 2, 1 and 0; reading from index 1 returns that event and the older one.
            var events = panel.ReadEvents().ToList();
            Assert.Equal(new[] { 3, 2, 1, 0 }, events.Select(e => e.Index));
            Assert.All(events, e => Assert.Equal(time, e.Time));
            var unbypass = events[0];
            Assert.Equal((3, 2, 9, true), (unbypass.Class, unbypass.Partition, unbypass.Source, unbypass.IsRestore));
            var arming = events[2];
            Assert.Equal((2, 2, 1, false), (arming.Class, arming.Partition, arming.Source, arming.IsRestore));
            Assert.Equal(new[] { 1, 0 }, panel.ReadEventsFromIndex(events[1].Index).Select(e => e.Index));
        }

        [Fact]
        public void ReadsNamesInTheCodePageTheyAreStoredIn()
        {
            // Cyrillic names must come back intact, so the container decodes names in the code
            // page the panel stores them in.
            Assert.Equal("Офис", panel.ReadPartition(1).Name);
            Assert.Equal("Зона 16", panel.ReadZone(16).Name);
            Assert.Equal("Выход 4", panel.ReadOutput(4).Name);
            Assert.Equal(0x08, Refused(() => panel.ReadZone(17)));
        }

        [Fact]
        public void ReadsEachLiveStateListFromItsOwnBitmap()
        {
            var reads = new (byte Command, Func<List<Status>> Read)[]
            {
                (0x00, panel.ReadZonesViolation), (0x01, panel.ReadZonesTamper), (0x02, panel.ReadZonesAlarm),
                (0x03, panel.ReadZonesTamperAlarm), (0x04, panel.ReadZonesAlarmMemory),
                (0x05, panel.ReadZonesTamperAlarmMemory), (0x06, panel.ReadZonesBypass),
                (0x07, panel.ReadZonesNoViolationTrouble), (0x08, panel.ReadZonesLongViolationTrouble),
                (0x09, panel.ReadPartitionsArmedSuppressed), (0x0A, panel.ReadPartitionsArmedReally),
                (0x0B, panel.ReadPartitionsArmedInMode2), (0x0C, panel.ReadPartitionsArmedInMode3),
                (0x0D, panel.ReadPartitionsWith1StCodeEntered), (0x0E, panel.ReadPartitionsEntryTime),
                (0x0F, panel.ReadPartitionsExitTimeGt10S), (0x10, panel.ReadPartitionsExitTimeLt10S),
                (0x11, panel.ReadPartitionsTemporaryBlocked), (0x12, panel.ReadPartitionsBlockedForGuardRound),
                (0x13, panel.ReadPartitionsAlarm), (0x14, panel.ReadPartitionsFireAlarm),
                (0x15, panel.ReadPartitionsAlarmMemory), (0x16, panel.ReadPartitionsFireAlarmMemory),
                (0x17, panel.ReadOutputsState), (0x18, panel.ReadDoorsOpened), (0x19, panel.ReadDoorsOpenedTooLong),
                (0x25, panel.ReadPartitionWithViolatedZones), (0x26, panel.ReadZoneIsolate)
            };
            // Each pair ties a read to the state command the server answers it from. The test sets
            // number 7 in that state alone, checks that the read reports exactly [7], and clears
            // it again, which shows each read uses its own bitmap.
            foreach (var (command, read) in reads)
            {
                server.Panel.SetState(command, 7, true);
                Assert.Equal(L(7), Set(read()));
                server.Panel.SetState(command, 7, false);
            }
        }

        [Fact]
        public void ReportsTroublesAndKeepsThemInMemory()
        {
            Assert.False(panel.HasTroubles());
            Assert.False(panel.HasTroublesMemory());
            server.Panel.SetTrouble(5, 200, true);
            Assert.True(panel.HasTroubles());
            // Clearing a trouble ends HasTroubles but leaves HasTroublesMemory true.
            server.Panel.SetTrouble(5, 200, false);
            Assert.False(panel.HasTroubles());
            Assert.True(panel.HasTroublesMemory());
        }
    }
}
