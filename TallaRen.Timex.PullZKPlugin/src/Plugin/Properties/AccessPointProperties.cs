/*
 * Holds the per-door settings of an access point, which AccessPointElement serializes to and from
 * JSON. The first group are plain auto-properties with no change notification. The rest keep a
 * backing field, carry an IDeviceInfoProperty key and a display-name attribute, and raise
 * OnPropertyChanged with their own name only when the value actually changes. DoorUnlockTimeout is
 * the value AccessPointElement passes to the device when it opens the door.
 */
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Ext;
using System;
using System.ComponentModel;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    internal sealed class AccessPointProperties : PullZKChildrenProperties, INotifyPropertyChanged
    {
        /// <summary>
        /// These auto-properties raise no change notification when set, unlike the properties that
        /// follow.
        /// </summary>
        public PolojDveri TipDatchika { get; set; }
        public int TrevogaDverOstavlenaOtkritoyCherez { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from a code of zero.
        /// </summary>
        public int? KodDostupaPodPrinujdeniem { get; set; }
        public int? EmergencyCode { get; set; }
        public bool MultiCardOpenDoor { get; set; }
        public bool? FirstCardOpenDoor { get; set; }
        private string workByTimeZone;
        /// <summary>
        /// The string key ties this property to a device info entry, and the second attribute names
        /// it for display.
        /// </summary>
        [IDeviceInfoProperty("PdSettingsDoorWorkByTimeZone")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "RabotaDveriVoVremennoyZone")]
        public string WorkByTimeZone
        {
            get
            {
                return this.workByTimeZone;
            }
            set
            {
                // object.Equals treats two nulls as equal and compares strings by value, so
                // setting the same text again raises no event.
                if (object.Equals(value, this.workByTimeZone))
                {
                    return;
                }
                this.workByTimeZone = value;
                // The literal must match the property name so that listeners recognize which
                // property changed.
                this.OnPropertyChanged("WorkByTimeZone");
            }
        }
        private string unblockByTimeZone;
        [IDeviceInfoProperty("PdSettingsDoorUnlockByTimeZone")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "RazblokirovkaDveriPoVremennoyZone")]
        public string UnblockByTimeZone
        {
            get
            {
                return this.unblockByTimeZone;
            }
            set
            {
                if (object.Equals(value, this.unblockByTimeZone))
                {
                    return;
                }
                this.unblockByTimeZone = value;
                this.OnPropertyChanged("UnblockByTimeZone");
            }
        }
        /// <summary>
        /// Stays 0 until settings are applied. AccessPointElement.OpenDoor passes it straight
        /// through as the second argument of the device's OpenDoor.
        /// </summary>
        private int doorUnlockTimeout;
        [IDeviceInfoProperty("PdSettingsDoorUnlockTimeout")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "VremRazblokirovkiZamka")]
        public int DoorUnlockTimeout
        {
            get
            {
                return this.doorUnlockTimeout;
            }
            set
            {
                // Value types are compared with ==, so setting an equal number again raises no
                // event.
                if (value == this.doorUnlockTimeout)
                {
                    return;
                }
                this.doorUnlockTimeout = value;
                this.OnPropertyChanged("DoorUnlockTimeout");
            }
        }
        private string unblockByFirstCardTimeZone;
        [IDeviceInfoProperty("PdSettingsFirstCardOpenDoor")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "FirstDostupOpenDoorVremZona")]
        public string UnblockByFirstCardTimeZone
        {
            get
            {
                return this.unblockByFirstCardTimeZone;
            }
            set
            {
                // Same null-aware equality check as the other string properties, so clearing an
                // already null value raises nothing.
                if (object.Equals(value, this.unblockByFirstCardTimeZone))
                {
                    return;
                }
                this.unblockByFirstCardTimeZone = value;
                this.OnPropertyChanged("UnblockByFirstCardTimeZone");
            }
        }
        private int delayBeforeDoorStayOpenedAlaram;
        [IDeviceInfoProperty("PdDoorMonitoringAlarmExitInterval")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "TrevogaOpenDoor")]
        public int DelayBeforeDoorStayOpenedAlaram
        {
            get
            {
                return this.delayBeforeDoorStayOpenedAlaram;
            }
            set
            {
                if (value == this.delayBeforeDoorStayOpenedAlaram)
                {
                    return;
                }
                this.delayBeforeDoorStayOpenedAlaram = value;
                this.OnPropertyChanged("DelayBeforeDoorStayOpenedAlaram");
            }
        }
        /// <summary>
        /// Holds the enum's zero value until settings are applied.
        /// </summary>
        private EPolarityType sensorType;
        [IDeviceInfoProperty("PdDoorMonitoringSensorType")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "DatchikPolojeniyaDveri")]
        public EPolarityType SensorType
        {
            get
            {
                return this.sensorType;
            }
            set
            {
                if (value == this.sensorType)
                {
                    return;
                }
                this.sensorType = value;
                this.OnPropertyChanged("SensorType");
            }
        }
        private bool closeBySensor;
        [IDeviceInfoProperty("PdDoorMonitoringCloseDoorBySensor")]
        [DXDisplayName(typeof(AccessPointProperties), "Timex", "ZakrivatZamokPoDatchikuDveri")]
        public bool CloseBySensor
        {
            get
            {
                return this.closeBySensor;
            }
            set
            {
                // Only a real change between true and false raises the event.
                if (value == this.closeBySensor)
                {
                    return;
                }
                this.closeBySensor = value;
                this.OnPropertyChanged("CloseBySensor");
            }
        }
    }
}
