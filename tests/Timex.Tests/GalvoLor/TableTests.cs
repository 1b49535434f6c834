/*
 * Round-trips records through each controller table on a fresh controller. A record is added, read
 * back equal, counted, removed, and then reading it fails with
 * NoSuchTableRecordOrTableDeactivated; RoundTrip holds that sequence. The records use values such
 * as reader 63 or a card number wider than 32 bits. The last tests cover each table's Clear call
 * and the size limits the SDK enforces before sending, with the round-trip records staying inside
 * them.
 */
using System;
using System.Linq;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using Xunit;
using EAccessMode = TallaRen.GalvoLor.Data.AccessLevel.ZoneAndAccessMode.EAccessMode;
using TimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Upload, read, count, remove and clear of each controller table.
    /// </summary>
    public class TableTests
    {
        /// <summary>
        /// The record reads back as written; it counts, and is gone once removed.
        /// </summary>
        private static void RoundTrip<T>(T record, Action add, Func<T> read, Func<int> count, Action remove)
        {
            // The table must be empty beforehand, since the count is expected to be exactly 1
            // after one add.
            add();
            Assert.Equal(record, read());
            Assert.Equal(1, count());
            remove();
            Assert.Equal(0, count());
            // The record is gone, so read() raises the controller's not-found error rather than
            // returning null.
            Assert.Equal(EErrors.NoSuchTableRecordOrTableDeactivated, Assert.Throws<GalvoLorException>(() => read()).Error);
        }

        [Fact]
        public void AccessLevelsAndAccountsRoundTrip()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                var level = new AccessLevel { Number = 7 };
                // The three entries use reader numbers 0, 5 and 63 and three access modes, with
                // the trigger flag set on one, so these fields are compared on read-back.
                level.ZoneAndAccessModes.Add(new AccessLevel.ZoneAndAccessMode { ReaderNumber = 0, ZoneNumber = 3, AccessMode = EAccessMode.Card });
                level.ZoneAndAccessModes.Add(new AccessLevel.ZoneAndAccessMode { ReaderNumber = 5, ZoneNumber = 9, AccessMode = EAccessMode.CardAndPin, IsTriggerModeOn = true });
                level.ZoneAndAccessModes.Add(new AccessLevel.ZoneAndAccessMode { ReaderNumber = 63, ZoneNumber = 1, AccessMode = EAccessMode.CardOrPin });
                RoundTrip(level, () => sdk.AddAccessLevel(level), () => sdk.ReadAccessLevel(7), sdk.ReadAccessLevelCount, () => sdk.RemoveAccessLevel(7));

                // Card1Number 0x1234567890 needs 37 bits, so reading the account back checks that
                // a card number wider than 32 bits survives the table.
                var account = new Account
                {
                    Number = 1001, Card1Number = 0x1234567890, Card1Pin = 4021, AccessLevel1 = 7, IsOpenMaster = true,
                    IsLeftOpenMaster = true, Card1ActivationTime = new DateTime(2000, 1, 1), Card1DeactivationTime = new DateTime(2030, 6, 30, 23, 59, 59)
                };
                sdk.AddAccount(account);
                Assert.Equal(account, sdk.ReadAccountByCard(0x1234567890));
                // Looking up a card number that no account holds fails with the same not-found
                // error as looking up an account number.
                Assert.Equal(EErrors.NoSuchTableRecordOrTableDeactivated, Assert.Throws<GalvoLorException>(() => sdk.ReadAccountByCard(1)).Error);
                // The account was already added above, so RoundTrip's add must replace it: the
                // count is expected to be 1, not 2.
                RoundTrip(account, () => sdk.AddAccount(account), () => sdk.ReadAccount(1001), sdk.ReadAccountCount, () => sdk.RemoveAccount(1001));
            }
        }

        [Fact]
        public void DoorsGatesAndInputsRoundTrip()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // The Door constructor takes an 8-byte array here; the oversize test shows that 9
                // bytes are refused.
                var door = new Door(new byte[] { 1, 2, 0, 0, 0, 0, 0, 8 })
                {
                    Number = 3, LeftOpen = 300, UnblockInterval = 50, IsZpp = true, BlockTimeZone = 4, ReaderNumber = 1,
                    Reader2Number = 2, DoorSensorInputNumber = 3, TimeoutPin = 10, FirstCardUnblockResetCount = 2
                };
                RoundTrip(door, () => sdk.AddDoor(door), () => sdk.ReadDoor(3), sdk.ReadDoorCount, () => sdk.RemoveDoor(3));

                var gate = new Gate { Number = 2 };
                gate.Doors.AddRange(new byte[] { 1, 3, 5 });
                sdk.AddGate(gate);
                // Only the door list is compared for a gate, not the whole record.
                Assert.Equal(gate.Doors, sdk.ReadGate(2).Doors);
                Assert.Equal(1, sdk.ReadGateCount());
                sdk.RemoveGate(2);
                Assert.Equal(0, sdk.ReadGateCount());

                var input = new Input { Number = 4, Type = Input.EType.DoorSensor, PolarityType = Input.EPolarityType.NormalClosed, IsControl = false, IsTimeZoneEnable = true, TimeZoneNumber = 2 };
                RoundTrip(input, () => sdk.AddInput(input), () => sdk.ReadInput(4), sdk.ReadInputCount, () => sdk.RemoveInput(4));
            }
        }

        [Fact]
        public void ReaderRulesRoundTripInPinAndWiegandFormats()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // The reads below show what CreatePinRule and CreateWiegandWithParityRule store.
                sdk.AddReaderRule(ReaderRuleFormats.CreatePinRule(1));
                sdk.AddReaderRule(ReaderRuleFormats.CreateWiegandWithParityRule(2, ReaderRuleFormats.EFormat.Wiegand34));
                Assert.Equal(2, sdk.ReadReaderRulesCount());

                var pin = sdk.ReadReaderRule(1);
                Assert.Equal((0, 8), (pin.Type, pin.Length));
                Assert.Equal((0, 4, true), (pin.Groups.Single().Start, pin.Groups.Single().Length, pin.Groups.Single().IsActive));

                var wiegand = sdk.ReadReaderRule(2);
                Assert.Equal((1, 34), (wiegand.Type, wiegand.Length));
                // For Wiegand34 the two 16-bit groups cover bits 1 to 16 and 17 to 32. Their
                // CrcByteNumber values 0 and 33 are the two bits left outside them, one at each
                // end of the 34.
                Assert.Equal(new[] { "1 16 0 2", "17 16 33 1" },
                    wiegand.Groups.Select(item => $"{item.Start} {item.Length} {item.CrcByteNumber} {item.CrcStatus}"));

                sdk.RemoveReaderRule(1);
                Assert.Equal(1, sdk.ReadReaderRulesCount());
                // Removing a rule that is not there is an error, not a no-op.
                Assert.Equal(EErrors.CantDeactiveTableWithSuchNumber, Assert.Throws<GalvoLorException>(() => sdk.RemoveReaderRule(1)).Error);
            }
        }

        [Fact]
        public void TimeIntervalsTimeZonesAndHolidaysRoundTrip()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // Start and Stop carry seconds, so the round trip checks that seconds are kept.
                var interval = new TimeInterval { Number = 12, Start = new TimeSpan(8, 30, 15), Stop = new TimeSpan(17, 45, 30) };
                RoundTrip(interval, () => sdk.AddTimeInterval(interval), () => sdk.ReadTimeInterval(12), sdk.ReadTimeIntervalCount, () => sdk.RemoveTimeInterval(12));

                var zone = new TimeZone { Number = 5 };
                // Five intervals on one day is the count that the oversize test exceeds with six.
                zone.MondayIntervals.AddRange(new ushort[] { 1, 2, 3, 4, 5 });
                zone.SundayIntervals.Add(9);
                zone.HolidayIntervals.Add(12);
                RoundTrip(zone, () => sdk.AddTimeZone(zone), () => sdk.ReadTimeZone(5), sdk.ReadTimeZoneCount, () => sdk.RemoveTimeZone(5));

                // Three holidays are stored; the oversize test refuses 33.
                var holidays = new Holidays(new[] { new DateTime(2026, 1, 1), new DateTime(2026, 5, 9), new DateTime(2027, 12, 31) });
                sdk.AddHolidays(holidays);
                Assert.Equal(holidays, sdk.ReadHolidays());
                sdk.ClearHolidays();
                // After ClearHolidays, reading gives an empty set rather than an error.
                Assert.Empty(sdk.ReadHolidays());
            }
        }

        [Fact]
        public void ClearEmptiesEachTable()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // One minimal record per table, each numbered 1, so each table holds something
                // before its Clear call.
                sdk.AddAccessLevel(new AccessLevel { Number = 1 });
                sdk.AddAccount(new Account { Number = 1 });
                sdk.AddDoor(new Door { Number = 1 });
                sdk.AddGate(new Gate { Number = 1 });
                sdk.AddReaderRule(ReaderRuleFormats.CreatePinRule(1));
                sdk.AddTimeInterval(new TimeInterval { Number = 1 });
                sdk.AddTimeZone(new TimeZone { Number = 1 });
                sdk.AddInput(new Input { Number = 1 });

                sdk.ClearAccessLevels();
                sdk.ClearAccounts();
                sdk.ClearDoors();
                sdk.ClearGates();
                sdk.ClearReaderRules();
                sdk.ClearTimeIntervals();
                sdk.ClearTimeZones();
                sdk.ClearInputs();
                Assert.All(new[]
                {
                    sdk.ReadAccessLevelCount(), sdk.ReadAccountCount(), sdk.ReadDoorCount(), sdk.ReadGateCount(),
                    sdk.ReadReaderRulesCount(), sdk.ReadTimeIntervalCount(), sdk.ReadTimeZoneCount(), sdk.ReadInputCount()
                }, count => Assert.Equal(0, count));
            }
        }

        [Fact]
        public void OversizedRecordsAreRefusedBeforeAnythingIsSent()
        {
            // Nothing listens here: a record that passed the local check would fail on the connection instead.
            var sdk = new Sdk { ConnectionProperties = new ConnectionProperties("127.0.0.1", (ushort) Ports.Free(), 0, 500, 500, 500, 10, 1, 1) };
            var zone = new TimeZone { Number = 1 };
            // Six intervals on one day, one more than the round-trip zone holds.
            zone.FridayIntervals.AddRange(Enumerable.Range(1, 6).Select(item => (ushort) item));
            var level = new AccessLevel { Number = 1 };
            // 65 entries, with reader numbers 0 to 64.
            level.ZoneAndAccessModes.AddRange(Enumerable.Range(0, 65).Select(item => new AccessLevel.ZoneAndAccessMode { ReaderNumber = (byte) item }));
            var gate = new Gate { Number = 1 };
            // 65 doors, numbered 1 to 65.
            gate.Doors.AddRange(Enumerable.Range(1, 65).Select(item => (byte) item));
            var rule = new ReaderRule { Number = 1 };
            rule.Groups.AddRange(Enumerable.Range(0, 9).Select(_ => new ReaderRule.Group()));

            Assert.Throws<ArgumentException>(() => sdk.AddTimeZone(zone));
            Assert.Throws<ArgumentException>(() => sdk.AddAccessLevel(level));
            Assert.Throws<ArgumentException>(() => sdk.AddGate(gate));
            // A 9-byte door array is one byte more than the 8 bytes used for the round-trip door.
            Assert.Throws<ArgumentException>(() => sdk.AddDoor(new Door(new byte[9])));
            Assert.Throws<ArgumentException>(() => sdk.AddReaderRule(rule));
            // 33 consecutive dates, starting the day after the base date.
            Assert.Throws<ArgumentException>(() => sdk.AddHolidays(new Holidays(Enumerable.Range(1, 33).Select(item => new DateTime(2030, 1, 1).AddDays(item)))));
        }
    }
}
