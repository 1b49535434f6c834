/*
 * Edits an ElementSettings instance with a two-column grid of bound controls, each control writing
 * its property as soon as it changes. The two company combo boxes take their choices from lists
 * carried inside the loaded settings: the first from EmpTableFields, and the second from the
 * RelatedTables entry of the chosen company column. The second list is refilled whenever that
 * choice changes. SetSettings loads the settings first, then fills the lists and refreshes the
 * controls; GetSettings returns the settings as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;

namespace TallaRen.Timex.LenelPlugin.ExternalSystem.UI
{
    /// <summary>
    /// The settings of a Lenel system (ElementSettings): the company column of UDFEMP and, where it
    /// refers to a table, that table's name column (both offered from the configuration read), the
    /// department hierarchy, the dismissed department, the defaults of new employees and the event
    /// import.
    /// </summary>
    internal sealed class SettingsControl : SDK.ExternalSystem.UI.SettingsControl
    {
        private readonly ElementSettings settings = new ElementSettings();
        /// <summary>
        /// This keeps the default DropDown style and is bound on Text, so a name can also be typed
        /// that the offered list lacks.
        /// </summary>
        private readonly ComboBox companyField = new ComboBox();
        private readonly ComboBox companyRemoteField = new ComboBox();
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        public SettingsControl()
        {
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow("Company field", companyField, "Text", nameof(ElementSettings.CompanyFieldName));
            AddRow("Company name field", companyRemoteField, "Text", nameof(ElementSettings.CompanyRemoteFieldName));
            AddRow("Hierarchy", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(ElementSettings.EHierarchicalSort)) },
                "SelectedValue", nameof(ElementSettings.Hierarchy));
            AddRow("Dismissed department", new TextBox(), "Text", nameof(ElementSettings.DismissedDepartment));
            // Minimum stays at 0, so only Oids from 0 to int.MaxValue can be entered.
            AddRow("Default schedule (Oid)", new NumericUpDown { Maximum = int.MaxValue }, "Value", nameof(ElementSettings.DefaultSchedulerOid));
            AddRow("Default working area (Oid)", new NumericUpDown { Maximum = int.MaxValue }, "Value", nameof(ElementSettings.DefaultWorkingAreaOid));
            AddRow("Events per pack", new NumericUpDown { Maximum = int.MaxValue }, "Value", nameof(ElementSettings.EventsPackCount));
            AddRow(string.Empty, new CheckBox { Text = "Import events in realtime", AutoSize = true }, "Checked", nameof(ElementSettings.IsRealtimeImportEvents));
            Controls.Add(layout);

            settings.PropertyChanged += (sender, e) =>
            {
                // A new company column may refer to a different table, so its name-column choices
                // are rebuilt before the change is reported.
                if (e.PropertyName == nameof(ElementSettings.CompanyFieldName))
                    FillRemoteFields();
                FireSettingsChangedEvent();
            };
        }

        public override void SetSettings(string settingsText)
        {
            if (settingsText == null)
                return;
            ElementSettings.Set(settings, settingsText);
            // The list is cleared first so that loading settings twice does not duplicate the
            // entries.
            companyField.Items.Clear();
            companyField.Items.AddRange(settings.EmpTableFields.Cast<object>().ToArray());
            FillRemoteFields();
            // Refreshes every bound control from the loaded settings after the lists they pick
            // from are filled, so each control shows the values just loaded.
            foreach (var binding in layout.Controls.Cast<Control>().SelectMany(control => control.DataBindings.Cast<Binding>()))
                binding.ReadValue();
        }

        public override string GetSettings() => JsonConvert.SerializeObject(settings);

        private void FillRemoteFields()
        {
            companyRemoteField.Items.Clear();
            // The null check guards the lookup. A column with no RelatedTables entry leaves the
            // list empty, so only a typed name is possible.
            if (settings.CompanyFieldName != null && settings.RelatedTables.TryGetValue(settings.CompanyFieldName, out List<string> fields))
                companyRemoteField.Items.AddRange(fields.Cast<object>().ToArray());
        }

        private void AddRow(string label, Control control, string property, string member)
        {
            control.Dock = DockStyle.Fill;
            control.DataBindings.Add(property, settings, member, true, DataSourceUpdateMode.OnPropertyChanged);
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }
    }
}
