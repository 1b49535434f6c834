/*
 * Shows the search settings in a property grid with a single row, Address, captioned IP, and
 * reports each edit to the host through FireSettingsChangedEvent. The settings leave and enter the
 * control as JSON. GetSettings serializes the very object the grid edits. SetSettings fills that
 * object in place.
 */
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Newtonsoft.Json;
using TallaRen.Timex.SDK.ExternalSystem.UI;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// Where to search for panels: the address a search is sent to (the broadcast address of the
    /// network by default).
    /// </summary>
    internal sealed class PullZKSearchingControl : SearchingControl
    {
        private readonly Device.Device.SearchSettings settings = new Device.Device.SearchSettings();
        private readonly PropertyGridControl propertyGrid = new PropertyGridControl { Dock = DockStyle.Fill };

        public PullZKSearchingControl()
        {
            var row = new PGridEditorRow { Name = "rowAddress" };
            row.Properties.FieldName = nameof(Device.Device.SearchSettings.Address);
            row.Properties.Caption = "IP";
            this.propertyGrid.Rows.Add(row);
            // The grid edits this settings object directly, so GetSettings sees the user's edits
            // without any copying step.
            this.propertyGrid.SelectedObject = this.settings;
            this.settings.PropertyChanged += this.OnPropertyChanged;
            this.Controls.Add(this.propertyGrid);
        }

        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(this.settings);
        }

        public override void SetSettings(string settings)
        {
            // Loading the settings is no change of the user's.
            this.settings.PropertyChanged -= this.OnPropertyChanged;
            // PopulateObject writes into the existing instance rather than making a new one, so
            // the grid's SelectedObject and the event subscription keep pointing at the same
            // object.
            JsonConvert.PopulateObject(settings, this.settings);
            this.propertyGrid.Refresh();
            this.settings.PropertyChanged += this.OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.FireSettingsChangedEvent();
        }
    }
}
