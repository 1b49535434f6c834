// Stand-in for an INTEGRA alarm panel, which is not here. It keeps a small panel in memory - partitions 1-4,
// zones 1-16 and outputs 1-4 named in code page 1251, two users with their codes, the state bitmaps that the
// integration protocol reads (zones, partitions, outputs, doors), troubles and their memory, the clock and the
// event log - and answers the protocol's commands on it: control commands check the user code and change the
// state, reads report it. The event codes are the stand-in's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SatelPanel
{
    public sealed class Panel
    {
        private const byte Result = 0xEF, Ok = 0x00, UserCodeNotFound = 0x01, NoAccess = 0x02, OtherError = 0x08,
            CanForceArm = 0x11;
        // State bitmaps, by the command that reads them.
        private const byte ZonesViolation = 0x00, ZonesAlarm = 0x02, ZonesTamperAlarm = 0x03, ZonesAlarmMemory = 0x04,
            ZonesTamperAlarmMemory = 0x05, ZonesBypass = 0x06, ArmedSuppressed = 0x09, ArmedReally = 0x0A,
            ArmedInMode2 = 0x0B, ArmedInMode3 = 0x0C, PartitionsAlarm = 0x13, PartitionsFireAlarm = 0x14,
            PartitionsAlarmMemory = 0x15, PartitionsFireAlarmMemory = 0x16, OutputsState = 0x17,
            PartitionsWithViolatedZones = 0x25;
        private const byte PartitionName = 0x00, ZoneName = 0x01, OutputName = 0x04;
        private const int ZoneAlarm = 0x001, ArmedInMode0 = 0x040, Disarmed = 0x044, AlarmCleared = 0x045,
            ZoneBypassed = 0x050, OutputOn = 0x060, ClockSet = 0x061, Trouble = 0x070;
        private static readonly int[] TroubleLengths = { 47, 26, 60, 29, 31 }, TroubleMemoryLengths = { 47, 39, 60, 29, 48 };
        private static readonly Encoding NameEncoding = Encoding.GetEncoding(1251);
        private readonly object sync = new object();
        private readonly Dictionary<byte, bool[]> states = new Dictionary<byte, bool[]>();
        private readonly byte[][] troubles = TroubleLengths.Select(n => new byte[n]).ToArray();
        private readonly byte[][] troublesMemory = TroubleMemoryLengths.Select(n => new byte[n]).ToArray();
        private readonly Dictionary<(byte, int), (byte Function, string Name)> names =
            new Dictionary<(byte, int), (byte, string)>();
        private readonly Dictionary<string, (int Number, int[] Partitions)> users =
            new Dictionary<string, (int, int[])> { { "1234", (1, new[] { 1, 2, 3, 4 }) }, { "5678", (2, new[] { 1 }) } };
        private readonly List<byte[]> log = new List<byte[]>();
        private TimeSpan clockOffset;

        public Panel()
        {
            // Zones, outputs and the zone states of INTEGRA 128: 128 each; 32 partitions; 64 doors.
            for (byte command = 0x00; command <= 0x26; command++)
                if (command < 0x1A || command > 0x24)
                    states[command] = new bool[command >= 0x09 && command <= 0x16 || command == 0x25 ? 32
                        : command == 0x18 || command == 0x19 ? 64 : 128];
            var partitionNames = new[] { "Офис", "Склад", "Проходная", "Серверная" };
            for (var i = 1; i <= 4; i++)
            {
                names[(PartitionName, i)] = (0, partitionNames[i - 1]);
                names[(OutputName, i)] = (1, $"Выход {i}");
            }
            for (var i = 1; i <= 16; i++)
                names[(ZoneName, i)] = (3, $"Зона {i}");
        }

        /// <summary>
        /// The panel's clock.
        /// </summary>
        public DateTime Clock
        {
            get
            {
                lock (sync)
                    return DateTime.Now + clockOffset;
            }
        }

        /// <summary>
        /// A detector of the zone: violates or restores it. A violated zone of an armed partition that is not
        /// bypassed raises the alarm.
        /// </summary>
        public void SetZoneViolated(int zone, bool violated)
        {
            lock (sync)
            {
                states[ZonesViolation][zone - 1] = violated;
                var partition = PartitionOf(zone);
                states[PartitionsWithViolatedZones][partition - 1] = ZonesOf(partition).Any(z => states[ZonesViolation][z - 1]);
                if (!violated || !states[ArmedReally][partition - 1] || states[ZonesBypass][zone - 1])
                    return;
                Set(new[] { ZonesAlarm, ZonesAlarmMemory }, zone, true);
                Set(new[] { PartitionsAlarm, PartitionsAlarmMemory }, partition, true);
                Log(0, ZoneAlarm, partition, zone, false);
            }
        }

        /// <summary>
        /// Sets a state of one zone, partition, output or door directly, by the command that reads it (e.g. 0x18
        /// for an opened door).
        /// </summary>
        public void SetState(byte command, int number, bool on)
        {
            lock (sync)
                states[command][number - 1] = on;
        }

        /// <summary>
        /// Reports or ends a trouble (part 1-5, bit from 0); a reported trouble stays in the troubles memory.
        /// </summary>
        public void SetTrouble(int part, int bit, bool on)
        {
            lock (sync)
            {
                var mask = (byte)(1 << bit % 8);
                if (on)
                {
                    troubles[part - 1][bit / 8] |= mask;
                    troublesMemory[part - 1][bit / 8] |= mask;
                }
                else
                    troubles[part - 1][bit / 8] &= (byte)~mask;
                Log(5, Trouble, 0, bit, !on);
            }
        }

        /// <summary>
        /// Answers a request (command and data) with the answer's command and data.
        /// </summary>
        public byte[] Handle(byte[] request)
        {
            lock (sync)
            {
                var command = request[0];
                if (states.TryGetValue(command, out var bits))
                    return Answer(command, Enumerable.Range(0, bits.Length / 8)
                        .Select(i => (byte)Enumerable.Range(0, 8).Sum(b => bits[i * 8 + b] ? 1 << b : 0)));
                if (command >= 0x1B && command <= 0x24)
                    return Answer(command, command < 0x20 ? troubles[command - 0x1B] : troublesMemory[command - 0x20]);
                switch (command)
                {
                    case 0x7C: // INTEGRA 128, firmware 1.19 of 2017-06-30, language 1, settings in flash
                        return Answer(command, new byte[] { 3 }.Concat(Encoding.ASCII.GetBytes("11920170630"))
                            .Concat(new byte[] { 1, 0xFF }));
                    case 0x8C:
                        return Answer(command, ReadEvent(request[1] << 16 | request[2] << 8 | request[3]));
                    case 0xEE:
                        return names.TryGetValue((request[1], request[2]), out var name)
                            ? Answer(command, new[] { request[1], request[2], name.Function }
                                .Concat(NameEncoding.GetBytes(name.Name.PadRight(16))))
                            : new[] { Result, OtherError };
                    default:
                        return new[] { Result, command >= 0x80 && command <= 0x8E ? Control(command, request) : OtherError };
                }
            }
        }

        private static byte[] Answer(byte command, IEnumerable<byte> data)
        {
            return new[] { command }.Concat(data).ToArray();
        }

        /// <summary>
        /// A control command: user code in 8 bytes of BCD filled with F, then the partitions, zones, outputs or time.
        /// </summary>
        private byte Control(byte command, byte[] request)
        {
            var code = string.Concat(request.Skip(1).Take(8).SelectMany(b => new[] { b >> 4, b & 0x0F })
                .TakeWhile(digit => digit <= 9));
            if (!users.TryGetValue(code, out var user))
                return UserCodeNotFound;
            var data = request.Skip(9).ToArray();
            var numbers = Enumerable.Range(0, data.Length * 8).Where(i => (data[i / 8] >> i % 8 & 1) != 0)
                .Select(i => i + 1).ToList();
            var partitions = command >= 0x80 && command <= 0x85 ? numbers
                : command == 0x86 || command == 0x87 ? numbers.Select(PartitionOf).ToList() : new List<int>();
            if (partitions.Any(p => !user.Partitions.Contains(p)))
                return NoAccess;
            switch (command)
            {
                case 0x80:
                case 0x81:
                case 0x82:
                case 0x83:
                    if (numbers.Any(p => ZonesOf(p).Any(z => states[ZonesViolation][z - 1] && !states[ZonesBypass][z - 1])))
                        return CanForceArm;
                    foreach (var p in numbers)
                    {
                        Set(new[] { ArmedSuppressed, ArmedReally }, p, true);
                        states[ArmedInMode2][p - 1] = command == 0x82;
                        states[ArmedInMode3][p - 1] = command == 0x83;
                        Log(2, ArmedInMode0 + command - 0x80, p, user.Number, false);
                    }
                    return Ok;
                case 0x84:
                    foreach (var p in numbers)
                    {
                        Set(new[] { ArmedSuppressed, ArmedReally, ArmedInMode2, ArmedInMode3 }, p, false);
                        Log(2, Disarmed, p, user.Number, false);
                    }
                    return Ok;
                case 0x85:
                    foreach (var p in numbers)
                    {
                        var partitionStates = new List<byte> { PartitionsAlarm, PartitionsFireAlarm };
                        var zoneStates = new List<byte> { ZonesAlarm, ZonesTamperAlarm };
                        // The alarm memory goes too once the partition is disarmed.
                        if (!states[ArmedReally][p - 1])
                        {
                            partitionStates.AddRange(new[] { PartitionsAlarmMemory, PartitionsFireAlarmMemory });
                            zoneStates.AddRange(new[] { ZonesAlarmMemory, ZonesTamperAlarmMemory });
                        }
                        Set(partitionStates, p, false);
                        foreach (var z in ZonesOf(p))
                            Set(zoneStates, z, false);
                        Log(2, AlarmCleared, p, user.Number, false);
                    }
                    return Ok;
                case 0x86:
                case 0x87:
                    foreach (var z in numbers)
                    {
                        states[ZonesBypass][z - 1] = command == 0x86;
                        Log(3, ZoneBypassed, PartitionOf(z), z, command == 0x87);
                    }
                    return Ok;
                case 0x88:
                case 0x89:
                    foreach (var o in numbers)
                    {
                        states[OutputsState][o - 1] = command == 0x88;
                        Log(6, OutputOn, 0, o, command == 0x89);
                    }
                    return Ok;
                case 0x8E:
                    if (!DateTime.TryParseExact(string.Concat(data.Select(b => b.ToString("X2"))), "yyyyMMddHHmmss",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
                        return OtherError;
                    clockOffset = time - DateTime.Now;
                    Log(6, ClockSet, 0, user.Number, false);
                    return Ok;
                default:
                    return OtherError;
            }
        }

        private void Set(IEnumerable<byte> commands, int number, bool on)
        {
            foreach (var command in commands)
                states[command][number - 1] = on;
        }

        /// <summary>
        /// Zones 1-8 are in partition 1, 9-16 in 2, 17-24 in 3, 25-32 in 4, 33-40 in 1 again, and so on.
        /// </summary>
        private static int PartitionOf(int zone) => (zone - 1) / 8 % 4 + 1;

        private static IEnumerable<int> ZonesOf(int partition) => Enumerable.Range(1, 128).Where(z => PartitionOf(z) == partition);

        /// <summary>
        /// Adds an event record, stamped with the panel's clock: YYEZ----, class and day, month and minutes of the
        /// day, partition, restore flag and code, source, an unused byte.
        /// </summary>
        private void Log(int eventClass, int code, int partition, int source, bool restore)
        {
            var time = DateTime.Now + clockOffset;
            var minutes = (int)time.TimeOfDay.TotalMinutes;
            log.Add(new[]
            {
                (byte)(time.Year % 4 << 6 | 0x30), (byte)(eventClass << 5 | time.Day), (byte)(time.Month << 4 | minutes >> 8),
                (byte)minutes, (byte)((partition & 0x1F) << 3 | (restore ? 0x04 : 0) | code >> 8 & 0x03), (byte)code,
                (byte)source, (byte)0
            });
        }

        /// <summary>
        /// Index FFFFFF reads the newest event, any other the one before it; the answer ends with the read record's
        /// index and the index asked for. Before the oldest event the record is empty.
        /// </summary>
        private byte[] ReadEvent(int index)
        {
            var at = index == 0xFFFFFF ? log.Count - 1 : Math.Min(index, log.Count) - 1;
            return (at >= 0 ? log[at] : new byte[8]).Concat(ThreeBytes(Math.Max(at, 0))).Concat(ThreeBytes(index)).ToArray();
        }

        private static IEnumerable<byte> ThreeBytes(int value) => new[] { (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }
}
