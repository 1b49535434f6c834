using TallaRen.Timex.PullZKPlugin.Plugin.Properties;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// The connection settings in the wizard that adds a panel; the plugin gives it its settings.
    /// </summary>
    internal sealed class WizardConnectionSettingsControl : SettingsPanelConnectionControl
    {
        public WizardConnectionSettingsControl()
            : base(new ConnectionProperties())
        {
        }
    }
}
