/*
 * Edits an ImportSettings instance through a two-column grid of labelled controls, each bound
 * two-way to one settings property. A control writes its value to the settings as soon as it
 * changes. The settings' PropertyChanged then raises the settings-changed notification, and
 * SetSettings and GetSettings carry the settings as JSON.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;

namespace TallaRen.Timex.LenelPlugin.ExternalSystem.UI
{
    /// <summary>
    /// The settings of a manual import (ImportSettings): what to import, and from when the events.
    /// </summary>
    internal sealed class ImportDataXtraUserControl : SDK.ExternalSystem.UI.SettingsControl
    {
        private readonly ImportSettings settings = new ImportSettings();
        /// <summary>
        /// Labels go in the first column, sized to their text, and controls in the second, which
        /// takes the remaining width. AddRow adds one label and one control per call, so the rows
        /// appear in call order.
        /// </summary>
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        public ImportDataXtraUserControl()
        {
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddCheck("Posts", nameof(ImportSettings.ImportPosts));
            AddCheck("Companies", nameof(ImportSettings.ImportCompanies));
            AddCheck("Departments", nameof(ImportSettings.ImportDepartments));
            AddCheck("Overwrite the company structure of employees", nameof(ImportSettings.OverwriteCompanyStructure));
            AddCheck("Employees", nameof(ImportSettings.ImportEmployees));
            AddCheck("Photos", nameof(ImportSettings.ImportPhotos));
            AddCheck("Scale down large photos", nameof(ImportSettings.CheckPhotoSize));
            AddCheck("Registration points and time zones", nameof(ImportSettings.ImportRegistrationPoints));
            AddCheck("Events", nameof(ImportSettings.ImportEvents));
            AddRow("Events from", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(ImportSettings.EImportEventsMode)) },
                "SelectedValue", nameof(ImportSettings.ImportEventsMode));
            AddRow("Begin date", new DateTimePicker(), "Value", nameof(ImportSettings.ImportEventsFrom));
            // Minimum stays at the NumericUpDown default of 0, so the range is 0 to 3650 days.
            AddRow("Last days", new NumericUpDown { Maximum = 3650 }, "Value", nameof(ImportSettings.ImportEventsOverLastDays));
            Controls.Add(layout);
            // This is set before the handler below is attached, so the default does not report a
            // change.
            settings.ImportEventsFrom = DateTime.Today;
            settings.PropertyChanged += (sender, e) => FireSettingsChangedEvent();
        }

        public override void SetSettings(string settingsText)
        {
            // Null leaves the current values. PopulateObject overwrites only the properties
            // present in the JSON, so text without ImportEventsFrom keeps today's date.
            if (settingsText != null)
                JsonConvert.PopulateObject(settingsText, settings);
        }

        public override string GetSettings() => JsonConvert.SerializeObject(settings);

        private void AddCheck(string text, string member)
        {
            AddRow(string.Empty, new CheckBox { Text = text, AutoSize = true }, "Checked", member);
        }

        private void AddRow(string label, Control control, string property, string member)
        {
            control.Dock = DockStyle.Fill;
            // With formatting on, the binding converts between the control's value type and the
            // property's type. OnPropertyChanged writes back on every change, not only on
            // validation.
            control.DataBindings.Add(property, settings, member, true, DataSourceUpdateMode.OnPropertyChanged);
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }
    }
}
