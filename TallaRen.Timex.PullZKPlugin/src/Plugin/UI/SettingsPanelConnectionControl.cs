using Newtonsoft.Json;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// The connection settings of the panel: address and port, communication password, link type,
    /// and for a serial link its port, speed and device number. It edits a copy of the settings it
    /// is given; they reach the plugin through its settings.
    /// </summary>
    internal class SettingsPanelConnectionControl : PropertyGridSettingsControl<ConnectionProperties>
    {
        public SettingsPanelConnectionControl(ConnectionProperties connectionProperties)
            : base(JsonConvert.DeserializeObject<ConnectionProperties>(JsonConvert.SerializeObject(connectionProperties)),
                nameof(ConnectionProperties.ConnectionType), nameof(ConnectionProperties.Ip), nameof(ConnectionProperties.Port),
                nameof(ConnectionProperties.ConnectionPassword), nameof(ConnectionProperties.ComPort), nameof(ConnectionProperties.Rate),
                nameof(ConnectionProperties.DeviceId))
        {
        }
    }
}
