/*
 * Each read sends one command through Request and either turns the answer bitmap into one Status
 * per bit (ReadStates) or reduces it to whether any bit is set (HasAny). Request holds the
 * client's lock, so these reads run one at a time with every other request. A ConnectionException
 * or CommandRefusedException from Request passes straight to the caller. If the panel answers with
 * a Result frame whose code counts as success, Request returns no data, so the list comes back
 * empty and the trouble check false.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.SatelSdk.Data.Result;
using TallaRen.Timex.SatelSdk.Protocol;

namespace TallaRen.Timex.SatelSdk
{
    /// <summary>
    /// The live state reads: each answers a bitmap, one bit a zone, partition, output or door.
    /// </summary>
    public sealed partial class IntegraSdk
    {
        /// <summary>
        /// The list has eight entries per answer byte, so its length follows the answer, not the
        /// number of zones the panel really has.
        /// </summary>
        public List<Status> ReadZonesViolation() => ReadStates(ECommand.ZonesViolation);

        public List<Status> ReadZonesTamper() => ReadStates(ECommand.ZonesTamper);

        public List<Status> ReadZonesAlarm() => ReadStates(ECommand.ZonesAlarm);

        public List<Status> ReadZonesTamperAlarm() => ReadStates(ECommand.ZonesTamperAlarm);

        public List<Status> ReadZonesAlarmMemory() => ReadStates(ECommand.ZonesAlarmMemory);

        public List<Status> ReadZonesTamperAlarmMemory() => ReadStates(ECommand.ZonesTamperAlarmMemory);

        public List<Status> ReadZonesBypass() => ReadStates(ECommand.ZonesBypass);

        public List<Status> ReadZonesNoViolationTrouble() => ReadStates(ECommand.ZonesNoViolationTrouble);

        public List<Status> ReadZonesLongViolationTrouble() => ReadStates(ECommand.ZonesLongViolationTrouble);

        public List<Status> ReadZoneIsolate() => ReadStates(ECommand.ZonesIsolate);

        /// <summary>
        /// Partition reads follow the same bitmap rule; entry N is partition N.
        /// </summary>
        public List<Status> ReadPartitionsArmedSuppressed() => ReadStates(ECommand.PartitionsArmedSuppressed);

        public List<Status> ReadPartitionsArmedReally() => ReadStates(ECommand.PartitionsArmedReally);

        public List<Status> ReadPartitionsArmedInMode2() => ReadStates(ECommand.PartitionsArmedInMode2);

        public List<Status> ReadPartitionsArmedInMode3() => ReadStates(ECommand.PartitionsArmedInMode3);

        public List<Status> ReadPartitionsWith1StCodeEntered() => ReadStates(ECommand.PartitionsWith1StCodeEntered);

        public List<Status> ReadPartitionsEntryTime() => ReadStates(ECommand.PartitionsEntryTime);

        public List<Status> ReadPartitionsExitTimeGt10S() => ReadStates(ECommand.PartitionsExitTimeGt10S);

        public List<Status> ReadPartitionsExitTimeLt10S() => ReadStates(ECommand.PartitionsExitTimeLt10S);

        public List<Status> ReadPartitionsTemporaryBlocked() => ReadStates(ECommand.PartitionsTemporaryBlocked);

        public List<Status> ReadPartitionsBlockedForGuardRound() => ReadStates(ECommand.PartitionsBlockedForGuardRound);

        public List<Status> ReadPartitionsAlarm() => ReadStates(ECommand.PartitionsAlarm);

        public List<Status> ReadPartitionsFireAlarm() => ReadStates(ECommand.PartitionsFireAlarm);

        public List<Status> ReadPartitionsAlarmMemory() => ReadStates(ECommand.PartitionsAlarmMemory);

        public List<Status> ReadPartitionsFireAlarmMemory() => ReadStates(ECommand.PartitionsFireAlarmMemory);

        public List<Status> ReadPartitionWithViolatedZones() => ReadStates(ECommand.PartitionsWithViolatedZones);

        /// <summary>
        /// Entry N is output N, set when the output is on.
        /// </summary>
        public List<Status> ReadOutputsState() => ReadStates(ECommand.OutputsState);

        public List<Status> ReadDoorsOpened() => ReadStates(ECommand.DoorsOpened);

        public List<Status> ReadDoorsOpenedTooLong() => ReadStates(ECommand.DoorsOpenedTooLong);

        /// <summary>
        /// Each trouble part is a bitmap of several trouble kinds; only whether any of them is set
        /// is kept, so a caller cannot tell which one.
        /// </summary>
        public bool ReadTroubles1() => HasAny(ECommand.Troubles1);

        public bool ReadTroubles2() => HasAny(ECommand.Troubles2);

        public bool ReadTroubles3() => HasAny(ECommand.Troubles3);

        public bool ReadTroubles4() => HasAny(ECommand.Troubles4);

        public bool ReadTroubles5() => HasAny(ECommand.Troubles5);

        /// <summary>
        /// The memory parts report troubles that have occurred; as above, only "any set" is
        /// returned.
        /// </summary>
        public bool ReadTroublesMemory1() => HasAny(ECommand.TroublesMemory1);

        public bool ReadTroublesMemory2() => HasAny(ECommand.TroublesMemory2);

        public bool ReadTroublesMemory3() => HasAny(ECommand.TroublesMemory3);

        public bool ReadTroublesMemory4() => HasAny(ECommand.TroublesMemory4);

        public bool ReadTroublesMemory5() => HasAny(ECommand.TroublesMemory5);

        /// <summary>
        /// Number 1 is bit 0 of the first byte, matching the layout Bitmap writes for control
        /// commands.
        /// </summary>
        private List<Status> ReadStates(ECommand command)
        {
            // Request strips the command byte, so the array holds only the bitmap.
            var bitmap = Request(command);
            // Example: bytes 05 80 give 16 entries; 0x05 sets numbers 1 and 3, and bit 7 of 0x80
            // sets number 16, since i=15 reads (bitmap[1] >> 7) & 1.
            return Enumerable.Range(0, bitmap.Length * 8)
                .Select(i => new Status(i + 1, (bitmap[i / 8] >> i % 8 & 1) != 0))
                .ToList();
        }

        /// <summary>
        /// True when any trouble of the part is reported.
        /// </summary>
        private bool HasAny(ECommand troublesPart) => Request(troublesPart).Any(b => b != 0);
    }
}
