using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;

namespace TallaRen.Timex.SagemPlugin.Sagem.Properties
{
    /// <summary>
    /// A terminal's settings: the T&amp;A modes and the administrator's password that Timex sets on it,
    /// and which of the modes the terminal has (read from it when the settings are uploaded).
    /// </summary>
    internal sealed class DeviceProperties
    {
        public bool TAMode { get; set; }

        public bool TAExtendedMode { get; set; }

        public bool IsTaModeSupported { get; set; }

        public bool IsTaExtendedModeSupported { get; set; }

        public string AdminPassword { get; set; }

        /// <summary>
        /// The modes to set: only those the terminal has.
        /// </summary>
        public DeviceSettings ToSdkDeviceSettings() => new DeviceSettings
        {
            TAMode = IsTaModeSupported ? TAMode : (bool?)null,
            TAExtendedMode = IsTaExtendedModeSupported ? TAExtendedMode : (bool?)null
        };
    }
}
