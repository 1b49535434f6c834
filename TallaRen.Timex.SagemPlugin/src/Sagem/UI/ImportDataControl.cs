/*
 * Lets the user edit the import settings as JSON for the plugin host. The check box writes into
 * the settings object and raises the settings-changed event. SetSettings fills that object from
 * JSON and moves the check box to match, and GetSettings serializes the object back.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using TallaRen.Timex.SagemPlugin.Common;
using TallaRen.Timex.SDK.ExternalSystem.UI;

namespace TallaRen.Timex.SagemPlugin.Sagem.UI
{
    /// <summary>
    /// The settings of an import from the terminal (ImportSettings): whether its users come in as
    /// employees.
    /// </summary>
    internal sealed class ImportDataControl : SettingsControl
    {
        /// <summary>
        /// True here matches the check box's Checked = true, so both agree before any SetSettings
        /// call.
        /// </summary>
        private readonly ImportSettings settings = new ImportSettings { ImportEmployees = true };
        private readonly CheckBox importEmployees = new CheckBox { Text = "Import employees with their fingerprints", AutoSize = true, Checked = true };

        public ImportDataControl()
        {
            importEmployees.CheckedChanged += (sender, e) =>
            {
                settings.ImportEmployees = importEmployees.Checked;
                FireSettingsChangedEvent();
            };
            Controls.Add(importEmployees);
        }

        public override void SetSettings(string settingsText)
        {
            if (settingsText == null) return;
            JsonConvert.PopulateObject(settingsText, settings);
            // When this changes Checked, the CheckedChanged handler runs: it writes the same value
            // back and raises the settings-changed event.
            importEmployees.Checked = settings.ImportEmployees;
        }

        public override string GetSettings() => JsonConvert.SerializeObject(settings);
    }
}
