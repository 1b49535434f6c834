/*
 * Holds the editable settings and read-back details of one access-control terminal, on top of the
 * shared connection settings it inherits. Each property keeps a private field, and its setter
 * returns early when the new value equals the old one; otherwise it stores the value and calls
 * OnPropertyChanged with the property's own name. Each property has a display-name key, and most
 * also have an IDeviceInfoProperty key string that ties them to a named device setting. Two
 * boolean flags have no field of their own: they read and write the Wiegand output failed ID and
 * site code, using -1 as the off value. The second constructor fills only the connection fields
 * from another ConnectionProperties.
 */
using System;

using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    /// <summary>
    /// Holds the editable settings of one access-control terminal. Each setter raises a change only
    /// when the value really changes, so bound editors are not refreshed when nothing changed.
    /// </summary>
    internal sealed class AccessControlPanelProperties : ConnectionProperties
    {
        /// <summary>
        /// Each field backs exactly one property below, except woFailedId and woSiteCode, which
        /// also back IsWOFailedID and IsWOSiteCode. Until a setter runs, each field holds its
        /// type's default.
        /// </summary>
        private FingerPrintType algoVersion;
        private int backupTime;
        private BaudRate baudRate;
        private TerminalThreshold bioThresholdOneToN;
        private TerminalThreshold bioThresholdOneToOne;
        private bool buttonsSound;
        private DateTime? deviceTime;
        private bool enableEthernet;
        private bool enableRs232;
        private bool enableRs485;
        /// <summary>
        /// The three count fields hold text rather than numbers, so any formatting of the counts is
        /// whatever the caller stores.
        /// </summary>
        private string eventsCountInfo;
        private string firmware;
        private string gateway;
        private bool isMonitoringEnabled;
        private DateTime? lastSynchronizationTime;
        private string netmask;
        private bool useNameOutput;
        private string usersCountInfo;
        private string veinsCountInfo;
        private bool voice;
        private int volume;
        private bool watchDog;
        private int wiBitsCount;
        private string wiFormat;
        private TerminalWiegandType wiFormatType;
        private int wiPulseInterval;
        private int wiPulseWidth;
        private TerminalWiegandDataType wiType;
        /// <summary>
        /// This field starts at 0, not -1, so a freshly built instance reports IsWOFailedID as true
        /// until something stores -1.
        /// </summary>
        private int woFailedId;
        private TerminalWiegandOutputFormat woFormat;
        private int woPulseInterval;
        private int woPulseWidth;
        /// <summary>
        /// Like woFailedId, this starts at 0, so IsWOSiteCode reads true on a new instance.
        /// </summary>
        private int woSiteCode;
        private TerminalWiegandDataType woType;

        /// <summary>
        /// Every field keeps its language default: 0 for the ints, false for the bools, null for
        /// the strings and nullable times, and the default of each other type.
        /// </summary>
        public AccessControlPanelProperties()
        {
        }

        /// <summary>
        /// Copies only the shared connection fields. Every terminal-specific setting keeps its
        /// default until it is set.
        /// </summary>
        public AccessControlPanelProperties(ConnectionProperties connectionProperties)
        {
            // The values go through the inherited properties rather than their fields, so whatever
            // those setters do also runs here. A null argument throws NullReferenceException on
            // this first read, before anything is copied.
            Ip = connectionProperties.Ip;
            Port = connectionProperties.Port;
            ComPort = connectionProperties.ComPort;
            ConnectionPassword = connectionProperties.ConnectionPassword;
            ConnectionType = connectionProperties.ConnectionType;
            DeviceId = connectionProperties.DeviceId;
            // Nothing declared in this class is touched here. For example, WOFailedID stays 0 even
            // if the source object is itself an AccessControlPanelProperties with -1.
            Rate = connectionProperties.Rate;
        }

        /// <summary>
        /// This property has no IDeviceInfoProperty mapping.
        /// </summary>
        [DXDisplayName(typeof (AccessControlPanelProperties), "Algorithm")]
        public FingerPrintType AlgoVersion
        {
            get
            {
                return algoVersion;
            }
            set
            {
                // The comparison reads through the getter instead of the field, but the getter
                // only returns algoVersion, so the result is the same as in the other setters.
                if (AlgoVersion == value)
                {
                    return;
                }

                algoVersion = value;
                // The name is a plain string literal that the compiler does not check. Renaming
                // the property without updating it would report the change under a stale name.
                OnPropertyChanged("AlgoVersion");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "BackupTime")]
        public int BackupTime
        {
            get
            {
                return backupTime;
            }
            set
            {
                // No range check is made. Any int, including a negative one, is stored and
                // reported.
                if (value == backupTime)
                {
                    return;
                }
                backupTime = value;
                OnPropertyChanged("BackupTime");
            }
        }

        /// <summary>
        /// This is the only serial-speed key here. EnableRs232 and EnableRs485 have no speed of
        /// their own, so both read the same BaudRate value.
        /// </summary>
        [IDeviceInfoProperty("TsRs232Rs485Speed")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "BaudRate")]
        public BaudRate BaudRate
        {
            get
            {
                return baudRate;
            }
            set
            {
                // Object.Equals is used here instead of ==, so this comparison still works if
                // BaudRate is a reference type.
                if (Equals(baudRate, value))
                {
                    return;
                }

                baudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        /// <summary>
        /// The 1:N and 1:1 thresholds are separate fields with separate keys, so setting one never
        /// changes or reports the other.
        /// </summary>
        [IDeviceInfoProperty("TsRecognition1N")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "ThresholdOneToN")]
        public TerminalThreshold BioThresholdOneToN
        {
            get
            {
                return bioThresholdOneToN;
            }
            set
            {
                if (bioThresholdOneToN == value)
                {
                    return;
                }
                bioThresholdOneToN = value;
                OnPropertyChanged("BioThresholdOneToN");
            }
        }

        [IDeviceInfoProperty("TsRecognition11")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "ThresholdOneToOne")]
        public TerminalThreshold BioThresholdOneToOne
        {
            get
            {
                return bioThresholdOneToOne;
            }
            set
            {
                if (bioThresholdOneToOne == value)
                {
                    return;
                }
                bioThresholdOneToOne = value;
                OnPropertyChanged("BioThresholdOneToOne");
            }
        }

        [IDeviceInfoProperty("TsEffectingButtonsSound")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "ButtonsSound")]
        public bool ButtonsSound
        {
            get
            {
                return buttonsSound;
            }
            set
            {
                if (buttonsSound == value)
                {
                    return;
                }
                buttonsSound = value;
                OnPropertyChanged("ButtonsSound");
            }
        }

        /// <summary>
        /// The three interface flags are independent. Turning one on does not clear the others, and
        /// all three may be false at once.
        /// </summary>
        [IDeviceInfoProperty("TsEthernetAllow")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "EnableEthernet")]
        public bool EnableEthernet
        {
            get
            {
                return enableEthernet;
            }
            set
            {
                if (value == enableEthernet)
                {
                    return;
                }

                enableEthernet = value;
                OnPropertyChanged("EnableEthernet");
            }
        }

        [IDeviceInfoProperty("TsRs232Allow")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "EnableRs232")]
        public bool EnableRs232
        {
            get
            {
                return enableRs232;
            }
            set
            {
                if (value == enableRs232)
                {
                    return;
                }
                enableRs232 = value;
                OnPropertyChanged("EnableRs232");
            }
        }

        [IDeviceInfoProperty("TsRs485Allow")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "EnableRs485")]
        public bool EnableRs485
        {
            get
            {
                return enableRs485;
            }
            set
            {
                if (value == enableRs485)
                {
                    return;
                }
                enableRs485 = value;
                OnPropertyChanged("EnableRs485");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "Firmware")]
        public string Firmware
        {
            get
            {
                return firmware;
            }
            set
            {
                // String == is ordinal and case-sensitive, so changing null to "" raises a change,
                // and so does "v1" to "V1".
                if (Firmware == value)
                {
                    return;
                }

                firmware = value;
                OnPropertyChanged("Firmware");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "UserCount")]
        public string UsersCountInfo
        {
            get
            {
                return usersCountInfo;
            }
            set
            {
                if (usersCountInfo == value)
                {
                    return;
                }

                usersCountInfo = value;
                // The reported name is the property name UsersCountInfo, not the "UserCount"
                // display key. A listener must match on the property name.
                OnPropertyChanged("UsersCountInfo");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "LogCount")]
        public string EventsCountInfo
        {
            get
            {
                return eventsCountInfo;
            }
            set
            {
                if (eventsCountInfo == value)
                {
                    return;
                }

                eventsCountInfo = value;
                // As with UsersCountInfo, the display key "LogCount" differs from the name
                // reported here.
                OnPropertyChanged("EventsCountInfo");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "VeinsCount")]
        public string VeinsCountInfo
        {
            get
            {
                return veinsCountInfo;
            }
            set
            {
                if (veinsCountInfo == value)
                {
                    return;
                }

                veinsCountInfo = value;
                OnPropertyChanged("VeinsCountInfo");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "DeviceTime")]
        public DateTime? DeviceTime
        {
            get
            {
                return deviceTime;
            }
            set
            {
                // The lifted == on DateTime? treats two nulls as equal and null against a value as
                // unequal. Two values are equal when their ticks match, whatever their Kind, so
                // setting the same tick count with a different Kind raises nothing and keeps the
                // old Kind.
                if (deviceTime == value)
                {
                    return;
                }
                deviceTime = value;
                OnPropertyChanged("DeviceTime");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "LastRefreshTime")]
        public DateTime? LastSynchronizationTime
        {
            get
            {
                return lastSynchronizationTime;
            }
            set
            {
                // The same nullable comparison applies, so clearing an already null time raises no
                // change.
                if (lastSynchronizationTime == value)
                {
                    return;
                }
                lastSynchronizationTime = value;
                OnPropertyChanged("LastSynchronizationTime");
            }
        }

        [IDeviceInfoProperty("TsEthernetGateway")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Gateway")]
        public string Gateway
        {
            get
            {
                return gateway;
            }
            set
            {
                // No format check is made. Any string, including null or empty, is stored.
                if (gateway == value)
                {
                    return;
                }

                gateway = value;
                OnPropertyChanged("Gateway");
            }
        }

        /// <summary>
        /// This flag is not stored on its own. It is derived from WOFailedID, where -1 means off
        /// and any value from 0 up means on.
        /// </summary>
        [IDeviceInfoProperty("TsWiegandExitErrorCodeChecker")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "UseFailedID")]
        public bool IsWOFailedID
        {
            get
            {
                // Worked values: WOFailedID 5 reads true, -1 reads false, and -7 also reads false,
                // since only values above -1 count as on.
                return WOFailedID > -1;
            }
            // Setting this to true always resets the ID to 0, even if a failed ID was already set.
            // Setting it to false stores -1.
            set
            {
                // The change is raised only for WOFailedID, never for IsWOFailedID. Editors bound
                // to this flag must re-read it when WOFailedID changes.
                WOFailedID = value ? 0 : -1;
            }
        }

        /// <summary>
        /// This works like IsWOFailedID, but it is backed by WOSiteCode, using -1 as the off value.
        /// </summary>
        [IDeviceInfoProperty("TsWiegandExitObjectCodeChecker")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "UseSiteCode")]
        public bool IsWOSiteCode
        {
            get
            {
                // A new instance reads true here, because woSiteCode starts at 0.
                return WOSiteCode > -1;
            }
            // Setting this to true resets the site code to 0. Setting it to false stores -1.
            set
            {
                // Only the WOSiteCode change is raised, not IsWOSiteCode.
                WOSiteCode = value ? 0 : -1;
            }
        }

        [IDeviceInfoProperty("TsEthernetMask")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Netmask")]
        public string Netmask
        {
            get
            {
                return netmask;
            }
            set
            {
                // Like Gateway, the netmask is stored as free text with no format check.
                if (netmask == value)
                {
                    return;
                }

                netmask = value;
                OnPropertyChanged("Netmask");
            }
        }

        [IDeviceInfoProperty("TsEffectingVoiceMessages")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "ZvukovoeSoprovojdenie")]
        public bool Voice
        {
            get
            {
                return voice;
            }
            set
            {
                // The display key of this property stands as written. Only "Voice" is reported as
                // the changed property.
                if (voice == value)
                {
                    return;
                }
                voice = value;
                OnPropertyChanged("Voice");
            }
        }

        [IDeviceInfoProperty("TsEffectingVolume")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Volume")]
        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                // No clamping is done, so values below 0 or above any device limit are stored as
                // given.
                if (volume == value)
                {
                    return;
                }
                volume = value;
                OnPropertyChanged("Volume");
            }
        }

        [IDeviceInfoProperty("TsWiegandEnterFormatType")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "WIFormatType")]
        public TerminalWiegandType WIFormatType
        {
            get
            {
                return wiFormatType;
            }
            set
            {
                // The format type, bit count and format string are stored separately. No check is
                // made that WIBitsCount or WIFormat agree with the chosen type.
                if (wiFormatType == value)
                {
                    return;
                }
                wiFormatType = value;
                OnPropertyChanged("WIFormatType");
            }
        }

        [IDeviceInfoProperty("TsWiegandEnterBitsCount")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "BitsCount")]
        public int WIBitsCount
        {
            get
            {
                return wiBitsCount;
            }
            set
            {
                // Setting the bit count raises only WIBitsCount, so WIFormat is not recomputed or
                // re-reported here.
                if (wiBitsCount == value)
                {
                    return;
                }
                wiBitsCount = value;
                OnPropertyChanged("WIBitsCount");
            }
        }

        /// <summary>
        /// WIFormat and WOFormat both use the "Format" display key. The same is true of the pulse
        /// interval and pulse width pairs, so the input and output entries show the same labels.
        /// </summary>
        [IDeviceInfoProperty("TsWiegandEnterFormat")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Format")]
        public string WIFormat
        {
            get
            {
                return wiFormat;
            }
            set
            {
                if (wiFormat == value)
                {
                    return;
                }
                // WIFormat is a string, while WOFormat uses TerminalWiegandOutputFormat, so the
                // input and output formats cannot be copied across directly.
                wiFormat = value;
                OnPropertyChanged("WIFormat");
            }
        }

        [IDeviceInfoProperty("TsWiegandEnterImpulsInterval")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "PulseInterval")]
        public int WIPulseInterval
        {
            get
            {
                return wiPulseInterval;
            }
            set
            {
                if (wiPulseInterval == value)
                {
                    return;
                }
                // The input pulse fields are separate from WOPulseInterval and WOPulseWidth, so
                // changing either input value raises only its own name and leaves the output pair
                // unchanged.
                wiPulseInterval = value;
                OnPropertyChanged("WIPulseInterval");
            }
        }

        [IDeviceInfoProperty("TsWiegandEnterImpulsDuration")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "PulseWidth")]
        public int WIPulseWidth
        {
            get
            {
                return wiPulseWidth;
            }
            set
            {
                if (wiPulseWidth == value)
                {
                    return;
                }
                wiPulseWidth = value;
                OnPropertyChanged("WIPulseWidth");
            }
        }

        [IDeviceInfoProperty("TsWiegandEnterDataType")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Type")]
        public TerminalWiegandDataType WIType
        {
            get
            {
                return wiType;
            }
            set
            {
                // WIType and WOType share a type but not a field, and their display keys differ
                // ("Type" and "DataType").
                if (wiType == value)
                {
                    return;
                }
                wiType = value;
                OnPropertyChanged("WIType");
            }
        }

        /// <summary>
        /// The value -1 is a sentinel that means no failed ID. This is the value IsWOFailedID tests
        /// for.
        /// </summary>
        [IDeviceInfoProperty("TsWiegandExitErrorCode")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "FailedID")]
        public int WOFailedID
        {
            get
            {
                return woFailedId;
            }
            set
            {
                // Values below -1 are stored as given and also read as off through IsWOFailedID,
                // so -1 is not the only off value. Setting the flag false normalizes them to -1.
                if (woFailedId == value)
                {
                    return;
                }
                woFailedId = value;
                OnPropertyChanged("WOFailedID");
            }
        }

        [IDeviceInfoProperty("TsWiegandExitFormat")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "Format")]
        public TerminalWiegandOutputFormat WOFormat
        {
            get
            {
                return woFormat;
            }
            set
            {
                if (woFormat == value)
                {
                    return;
                }
                // Changing the output format does not change WOFailedID or WOSiteCode, so those
                // keep their earlier values or sentinels.
                woFormat = value;
                OnPropertyChanged("WOFormat");
            }
        }

        [IDeviceInfoProperty("TsWiegandExitImpulsInterval")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "PulseInterval")]
        public int WOPulseInterval
        {
            get
            {
                return woPulseInterval;
            }
            set
            {
                if (woPulseInterval == value)
                {
                    return;
                }
                // WOPulseInterval and WIPulseInterval are separate fields under separate keys.
                woPulseInterval = value;
                OnPropertyChanged("WOPulseInterval");
            }
        }

        [IDeviceInfoProperty("TsWiegandExitImpulsDuration")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "PulseWidth")]
        public int WOPulseWidth
        {
            get
            {
                return woPulseWidth;
            }
            set
            {
                if (woPulseWidth == value)
                {
                    return;
                }
                woPulseWidth = value;
                OnPropertyChanged("WOPulseWidth");
            }
        }

        /// <summary>
        /// The value -1 is a sentinel that means no site code. This is the value IsWOSiteCode tests
        /// for.
        /// </summary>
        [IDeviceInfoProperty("TsWiegandExitObjectCode")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "SiteCode")]
        public int WOSiteCode
        {
            get
            {
                return woSiteCode;
            }
            set
            {
                // As with WOFailedID, any value below -1 reads as off through IsWOSiteCode.
                // Storing 0 turns that flag on without a change raised under its name.
                if (woSiteCode == value)
                {
                    return;
                }
                woSiteCode = value;
                OnPropertyChanged("WOSiteCode");
            }
        }

        [IDeviceInfoProperty("TsWiegandExitDataType")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "DataType")]
        public TerminalWiegandDataType WOType
        {
            get
            {
                return woType;
            }
            set
            {
                // The output data type is kept apart from WIType, so the two directions may use
                // different data types.
                if (woType == value)
                {
                    return;
                }
                woType = value;
                OnPropertyChanged("WOType");
            }
        }

        /// <summary>
        /// Like Monitoring, BackupTime, Firmware and the counters, this property has no
        /// IDeviceInfoProperty mapping.
        /// </summary>
        [DXDisplayName(typeof (AccessControlPanelProperties), "WatchDog")]
        public bool WatchDog
        {
            get
            {
                return watchDog;
            }
            set
            {
                // The flag is only stored and reported here. Nothing in this class acts on it.
                if (watchDog == value)
                {
                    return;
                }
                watchDog = value;
                OnPropertyChanged("WatchDog");
            }
        }

        [IDeviceInfoProperty("TsEffectingNameOutput")]
        [DXDisplayName(typeof (AccessControlPanelProperties), "NameOutput")]
        public bool UseNameOutput
        {
            get
            {
                return useNameOutput;
            }
            set
            {
                // The reported name is UseNameOutput, while its display key is "NameOutput".
                if (useNameOutput == value)
                {
                    return;
                }
                useNameOutput = value;
                OnPropertyChanged("UseNameOutput");
            }
        }

        [DXDisplayName(typeof (AccessControlPanelProperties), "Monitoring")]
        public bool IsMonitoringEnabled
        {
            get
            {
                return isMonitoringEnabled;
            }
            set
            {
                // The display key is "Monitoring", but listeners see the name IsMonitoringEnabled.
                // Like the other setters, this one raises a change only on a real change.
                if (isMonitoringEnabled == value)
                {
                    return;
                }
                isMonitoringEnabled = value;
                OnPropertyChanged("IsMonitoringEnabled");
            }
        }
    }
}
