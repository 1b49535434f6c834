using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.Common.ExternalSystems
{
    /// <summary>
    /// What a device model offers: the F* limits (counts of users, records, doors, readers, inputs
    /// and outputs, with 0 for none), the Ts* terminal settings and Pd* door settings it supports
    /// (settings rows are shown only for these), and its defaults. Settings classes name these
    /// properties in [IDeviceInfoProperty], so every one of them is a bool or an int.
    /// </summary>
    public interface IDeviceInfo
    {
        string Name { get; }

        EIdentificationMode RiDefault { get; }

        int FMaxUsers { get; }
        int FMaxRecords { get; }
        int FMaxOtpechatkov { get; }
        int FMaxVein { get; }
        int FPunktovDostupa { get; }
        int FMaxReaders { get; }
        int FMaxReadersInAccessPoint { get; }
        int FMaxExitButtons { get; }
        int FMaxDoorSensors { get; }
        int FDopVhodov { get; }
        int FDopVihodov { get; }
        int FTochekRegistracii { get; }
        bool FAccessToTerminal { get; }
        bool FVivodImeni { get; }
        bool FWiegandOut { get; }
        bool FCustomWiegand { get; }

        /// <summary>
        /// Algorithm versions of the fingerprint templates the terminal takes; none when it reads
        /// no fingerprints.
        /// </summary>
        FingerPrintType[] FAlgoVersions { get; }

        bool TsEthernetAllow { get; }
        bool TsEthernetIpAddress { get; }
        bool TsEthernetMask { get; }
        bool TsEthernetGateway { get; }
        bool TsRs232Rs485 { get; }
        bool TsRs232Allow { get; }
        bool TsRs485Allow { get; }
        bool TsRs232Rs485DeviceAddress { get; }
        bool TsRs232Rs485Speed { get; }
        bool TsRecognition11 { get; }
        bool TsRecognition1N { get; }
        bool TsEffectingButtonsSound { get; }
        bool TsEffectingVoiceMessages { get; }
        bool TsEffectingVolume { get; }
        bool TsEffectingNameOutput { get; }
        bool TsWiegandEnter { get; }
        bool TsWiegandEnterFormatType { get; }
        bool TsWiegandEnterFormat { get; }
        bool TsWiegandEnterBitsCount { get; }
        bool TsWiegandEnterImpulsDuration { get; }
        bool TsWiegandEnterImpulsInterval { get; }
        bool TsWiegandEnterDataType { get; }
        bool TsWiegandExitFormat { get; }
        bool TsWiegandExitErrorCode { get; }
        bool TsWiegandExitErrorCodeChecker { get; }
        bool TsWiegandExitObjectCode { get; }
        bool TsWiegandExitObjectCodeChecker { get; }
        bool TsWiegandExitImpulsDuration { get; }
        bool TsWiegandExitImpulsInterval { get; }
        bool TsWiegandExitDataType { get; }

        bool PdSettingsDoorWorkByTimeZone { get; }
        bool PdSettingsDoorUnlockByTimeZone { get; }
        bool PdSettingsDoorUnlockTimeout { get; }
        bool PdSettingsFirstCardOpenDoor { get; }
        bool PdSettingsReadingDelay { get; }
        bool PdDoorMonitoringAlarmExitInterval { get; }
        bool PdDoorMonitoringSensorType { get; }
        bool PdDoorMonitoringCloseDoorBySensor { get; }
        bool PdDopSchitivatelIdentificationMode { get; }
        bool PdExtraAccessCodeUnderForce { get; }
        bool PdExtraEmergencyCode { get; }
    }
}
