using System.Collections.Generic;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.PullZKPlugin.Device
{
    /// <summary>
    /// The ST-VR041EM panel: a four-door controller with vein readers. Its limits are the model's
    /// until a connection reads the panel's own counts of doors, readers, inputs and outputs; the
    /// parameters read and written through the legacy command API are kept by name.
    /// </summary>
    internal class ST_VR041EM : IDeviceInfo
    {
        internal static readonly string[] NetParams = { "IPAddress", "NetMask", "GATEIPAddress" };
        internal static readonly string[] SysParams = { "DeviceID", "RS232BaudRate", "WatchDog", "BackupTime" };
        internal static readonly string[] PinParams = { "ComPwd" };
        internal static readonly string[] TimeParams = { "DateTime" };
        internal static readonly string[] TimezoneParams = { "TimeZone" };
        internal static readonly string[] WebSrvParams = { "WebServerIP", "WebServerPort" };
        internal static readonly string[] FtpParams = { "FTPServerIP", "FTPServerPort" };
        internal static readonly string[] SntpParams = { "SNTPServerIP" };
        internal static readonly string[] FingerParams = { "~ZKFPVersion", "MThreshold", "VThreshold" };

        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public string Name { get; set; } = "ST-VR041EM";

        public EIdentificationMode RiDefault => EIdentificationMode.Card;

        public int FMaxUsers => 30000;
        public int FMaxRecords => 100000;
        public int FMaxOtpechatkov => 0;
        public int FMaxVein => 3000;
        public int FPunktovDostupa { get; set; } = 4;
        public int FMaxReaders { get; set; } = 4;
        public int FMaxReadersInAccessPoint => 1;
        public int FMaxExitButtons => this.FPunktovDostupa;
        public int FMaxDoorSensors => this.FPunktovDostupa;
        public int FDopVhodov { get; set; } = 4;
        public int FDopVihodov { get; set; } = 4;
        public int FTochekRegistracii => 1;
        public bool FAccessToTerminal => false;
        public bool FVivodImeni => false;
        public bool FWiegandOut => true;
        public bool FCustomWiegand => false;
        public FingerPrintType[] FAlgoVersions => new FingerPrintType[0];

        public bool TsEthernetAllow => false;
        public bool TsEthernetIpAddress => true;
        public bool TsEthernetMask => true;
        public bool TsEthernetGateway => true;
        public bool TsRs232Rs485 => true;
        public bool TsRs232Allow => true;
        public bool TsRs485Allow => true;
        public bool TsRs232Rs485DeviceAddress => true;
        public bool TsRs232Rs485Speed => true;
        public bool TsRecognition11 => false;
        public bool TsRecognition1N => false;
        public bool TsEffectingButtonsSound => false;
        public bool TsEffectingVoiceMessages => false;
        public bool TsEffectingVolume => false;
        public bool TsEffectingNameOutput => false;
        public bool TsWiegandEnter => true;
        public bool TsWiegandEnterFormatType => true;
        public bool TsWiegandEnterFormat => true;
        public bool TsWiegandEnterBitsCount => true;
        public bool TsWiegandEnterImpulsDuration => true;
        public bool TsWiegandEnterImpulsInterval => true;
        public bool TsWiegandEnterDataType => true;
        public bool TsWiegandExitFormat => true;
        public bool TsWiegandExitErrorCode => true;
        public bool TsWiegandExitErrorCodeChecker => true;
        public bool TsWiegandExitObjectCode => true;
        public bool TsWiegandExitObjectCodeChecker => true;
        public bool TsWiegandExitImpulsDuration => true;
        public bool TsWiegandExitImpulsInterval => true;
        public bool TsWiegandExitDataType => true;

        public bool PdSettingsDoorWorkByTimeZone => true;
        public bool PdSettingsDoorUnlockByTimeZone => true;
        public bool PdSettingsDoorUnlockTimeout => true;
        public bool PdSettingsFirstCardOpenDoor => true;
        public bool PdSettingsReadingDelay => true;
        public bool PdDoorMonitoringAlarmExitInterval => true;
        public bool PdDoorMonitoringSensorType => true;
        public bool PdDoorMonitoringCloseDoorBySensor => true;
        public bool PdDopSchitivatelIdentificationMode => true;
        public bool PdExtraAccessCodeUnderForce => true;
        public bool PdExtraEmergencyCode => true;

        /// <summary>
        /// Takes the counts the panel reported (parameters LockCount, ReaderCount, AuxInCount,
        /// AuxOutCount) as its limits, and its model name; a count it did not give stays.
        /// </summary>
        internal void ApplyPanelCounts()
        {
            int value;
            if (int.TryParse(this.Get("LockCount"), out value)) this.FPunktovDostupa = value;
            if (int.TryParse(this.Get("ReaderCount"), out value)) this.FMaxReaders = value;
            if (int.TryParse(this.Get("AuxInCount"), out value)) this.FDopVhodov = value;
            if (int.TryParse(this.Get("AuxOutCount"), out value)) this.FDopVihodov = value;
            if (!string.IsNullOrEmpty(this.Get("~DeviceName"))) this.Name = this.Get("~DeviceName");
        }

        private string Get(string name)
        {
            string value;
            return this.Parameters.TryGetValue(name, out value) ? value : null;
        }
    }

    /// <summary>
    /// The ST-VR043ECR, a model of the same family, as the legacy command API names it.
    /// </summary>
    internal sealed class ST_VR043ECR : ST_VR041EM
    {
    }

    /// <summary>
    /// How the legacy command API reaches a panel.
    /// </summary>
    internal enum EConnectionType
    {
        Udp,
        Tcp,
        Rs485
    }

    internal sealed class AdminUserData
    {
        public string Password { get; set; }
    }

    internal sealed class AccessGroupData
    {
    }

    internal sealed class PassagePoint
    {
        public byte Number { get; set; }
    }

    /// <summary>
    /// An auxiliary output of the panel and how long it stays on, in seconds.
    /// </summary>
    internal sealed class DeviceRelay
    {
        public int Number { get; set; }

        public int Time { get; set; }
    }

    /// <summary>
    /// Messages and errors of an upload to the panel at an address, into the application's log.
    /// </summary>
    internal sealed class UpdatesUploadContext : Commands.IContext
    {
        private readonly string ip;

        public UpdatesUploadContext(string ip)
        {
            this.ip = ip;
        }

        public void SetError(string message)
        {
            Shared.CommonClasses.TimexLog.Application.LogWarning($"{this.ip}: {message}");
        }

        public void SetMessage(string message)
        {
            Shared.CommonClasses.TimexLog.Application.LogMessage($"{this.ip}: {message}");
        }
    }
}
