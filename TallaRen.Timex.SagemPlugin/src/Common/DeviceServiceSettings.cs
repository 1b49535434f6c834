using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;

namespace TallaRen.Timex.SagemPlugin.Common
{
    /// <summary>
    /// What the plugin keeps of a terminal for itself: the settings its readers were last read with.
    /// </summary>
    internal sealed class DeviceServiceSettings
    {
        public DeviceSettings PrevSettings { get; set; }
    }
}
