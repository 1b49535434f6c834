/*
 * Holds the per-door settings of an access point: unlock by time zone, block by time zone,
 * first-card unlock, unlock and door-open-alarm durations, and four optional channel numbers for
 * readers, exit button and door sensor. Each value sits in a private field behind a property whose
 * setter passes the property name to OnPropertyChanged. [JsonObject] lets Newtonsoft.Json write
 * and read the public properties, so an instance can round-trip as one JSON object. Each bool flag
 * and its time zone string are independent: turning a flag off leaves its string in place.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    [JsonObject]
    internal sealed class AccessPointProperties : NumberProperties
    {
        /// <summary>
        /// Backing fields start at the CLR defaults: false for the flags, null for the time zone
        /// strings and channels, and 0 for the durations.
        /// </summary>
        private bool isUnlockDoorByTimeZone;
        private string unlockDoorTimeZone;
        private bool isBlockDoorByTimeZone;
        private string blockDoorTimeZone;
        /// <summary>
        /// The durations are plain ints with no range check, so negative or zero values are stored
        /// and notified as given.
        /// </summary>
        private int unlockTime;
        private int unlockTimeAdditional;
        private bool isDeactivateRelayByClosedDoorSensor;
        private bool isFirstCardOpenDoorTimeZone;
        private string firstCardOpenDoorTimeZone;
        private int alarmAfterDoorWasOpened;
        private int alarmAfterDoorWasOpenedAdditional;
        private byte? reader1;
        private byte? reader2;
        private byte? exitButton;
        private byte? doorSensor;

        [DXDisplayName(typeof(AccessPointProperties), "VremRazblokirovkiZamka")]
        public int UnlockTime
        {
            get { return unlockTime; }
            set
            {
                // Returning early means OnPropertyChanged is called only on a real change; setting
                // UnlockTime to 5 while it already holds 5 leaves listeners unnotified.
                if (unlockTime == value) return;
                unlockTime = value;
                OnPropertyChanged(nameof(UnlockTime));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "UnlockTimeAdditional")]
        public int UnlockTimeAdditional
        {
            get { return unlockTimeAdditional; }
            set
            {
                if (unlockTimeAdditional == value) return;
                unlockTimeAdditional = value;
                OnPropertyChanged(nameof(UnlockTimeAdditional));
            }
        }

        [DXDisplayName(typeof(InputProperties), "DeactivationRelay")]
        public bool IsDeactivateRelayByClosedDoorSensor
        {
            get { return isDeactivateRelayByClosedDoorSensor; }
            set
            {
                isDeactivateRelayByClosedDoorSensor = value;
                OnPropertyChanged(nameof(IsDeactivateRelayByClosedDoorSensor));
            }
        }

        /// <summary>
        /// Blocking is described by this flag plus BlockDoorTimeZone; the setters do not check that
        /// a zone name is present when the flag is true.
        /// </summary>
        [DXDisplayName(typeof(AccessPointProperties), "DoorBlockedByTimeZone")]
        public bool IsBlockDoorByTimeZone
        {
            get { return isBlockDoorByTimeZone; }
            set
            {
                if (isBlockDoorByTimeZone == value) return;
                isBlockDoorByTimeZone = value;
                OnPropertyChanged(nameof(IsBlockDoorByTimeZone));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "TimeZoneBlocking")]
        public string BlockDoorTimeZone
        {
            get { return blockDoorTimeZone; }
            set
            {
                // String == compares by value, ordinal and case-sensitive, so changing "Night" to
                // "night" notifies, while assigning null over null returns early.
                if (blockDoorTimeZone == value) return;
                blockDoorTimeZone = value;
                OnPropertyChanged(nameof(BlockDoorTimeZone));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "RazblokirovkaDveriPoVremennoyZone")]
        public bool IsUnlockDoorByTimeZone
        {
            get { return isUnlockDoorByTimeZone; }
            set
            {
                if (isUnlockDoorByTimeZone == value) return;
                isUnlockDoorByTimeZone = value;
                OnPropertyChanged(nameof(IsUnlockDoorByTimeZone));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "TimeZoneUnblocking")]
        public string UnlockDoorTimeZone
        {
            get { return unlockDoorTimeZone; }
            set
            {
                if (unlockDoorTimeZone == value) return;
                unlockDoorTimeZone = value;
                OnPropertyChanged(nameof(UnlockDoorTimeZone));
            }
        }

        /// <summary>
        /// First-card unlock follows the same pattern as the other time zone pairs: a flag here and
        /// the zone name in FirstCardOpenDoorTimeZone.
        /// </summary>
        [DXDisplayName(typeof(AccessPointProperties), "FirstDostupOpenDoorVremZona")]
        public bool IsFirstCardOpenDoorTimeZone
        {
            get { return isFirstCardOpenDoorTimeZone; }
            set
            {
                if (isFirstCardOpenDoorTimeZone == value) return;
                isFirstCardOpenDoorTimeZone = value;
                OnPropertyChanged(nameof(IsFirstCardOpenDoorTimeZone));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "TimeZoneUnblockByFirstCard")]
        public string FirstCardOpenDoorTimeZone
        {
            get { return firstCardOpenDoorTimeZone; }
            set
            {
                if (firstCardOpenDoorTimeZone == value) return;
                firstCardOpenDoorTimeZone = value;
                OnPropertyChanged(nameof(FirstCardOpenDoorTimeZone));
            }
        }

        /// <summary>
        /// The alarm delay and its additional time are stored exactly as given, with no unit or
        /// range enforced here.
        /// </summary>
        [DXDisplayName(typeof(AccessPointProperties), "EventDoorOpenedTooLongTime")]
        public int AlarmAfterDoorWasOpened
        {
            get { return alarmAfterDoorWasOpened; }
            set
            {
                if (alarmAfterDoorWasOpened == value) return;
                alarmAfterDoorWasOpened = value;
                OnPropertyChanged(nameof(AlarmAfterDoorWasOpened));
            }
        }

        [DXDisplayName(typeof(AccessPointProperties), "EventDoorOpenedTooLongAdditionalTime")]
        public int AlarmAfterDoorWasOpenedAdditional
        {
            get { return alarmAfterDoorWasOpenedAdditional; }
            set
            {
                if (alarmAfterDoorWasOpenedAdditional == value) return;
                alarmAfterDoorWasOpenedAdditional = value;
                OnPropertyChanged(nameof(AlarmAfterDoorWasOpenedAdditional));
            }
        }

        /// <summary>
        /// The nullable byte lets "no channel assigned" (null) differ from channel 0, and any value
        /// from 0 to 255 is accepted.
        /// </summary>
        public byte? Reader1 
        {
            get { return reader1; }
            set {
                // Lifted equality on byte? treats null == null as true but null == 0 as false, so
                // changing from null to 0 still notifies.
                if (reader1 == value) return;
                reader1 = value;
                OnPropertyChanged(nameof(Reader1));
            }
        }

        public byte? Reader2
        {
            get { return reader2; }
            set
            {
                if (reader2 == value) return;
                reader2 = value;
                OnPropertyChanged(nameof(Reader2));
            }
        }

        public byte? ExitButton 
        {
            get { return exitButton; }
            set
            {
                if (exitButton == value) return;
                exitButton = value;
                OnPropertyChanged(nameof(ExitButton));
            }
        }

        public byte? DoorSensor
        {
            get { return doorSensor; }
            set
            {
                if (doorSensor == value) return;
                doorSensor = value;
                OnPropertyChanged(nameof(DoorSensor));
            }
        }
    }
}
