/*
 * Shows a settings object in a DevExpress property grid, under one category with one editor row
 * per named property, and reports each property change as a settings change. The constructor
 * builds rows named "row" plus the property name, binds the object and subscribes to
 * PropertyChanged. SetSettings merges JSON into that same bound object with the handler detached,
 * so loading raises no change event; Dispose detaches the handler for good.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// A settings screen that shows a settings object in a property grid, a row per property named,
    /// under one category: its settings are the object as JSON, and each change of a property is
    /// reported.
    /// </summary>
    internal abstract class PropertyGridSettingsControl<T> : SettingsControl
        where T : INotifyPropertyChanged
    {
        protected readonly PropertyGridControl PropertyGrid = new PropertyGridControl { Dock = DockStyle.Fill };
        /// <summary>
        /// The object bound to the grid; GetSettings serializes it and SetSettings fills it in
        /// place, so the grid's selected object is never replaced.
        /// </summary>
        protected readonly T Settings;

        protected PropertyGridSettingsControl(T settings, params string[] fieldNames)
        {
            this.Settings = settings;
            var category = new CategoryRow { Name = "categorySettings" };
            category.Properties.Caption = ResManager.GetString("Settings") ?? "Settings";
            category.ChildRows.AddRange(fieldNames.Select(name => new PGridEditorRow { Name = "row" + name }).ToArray());
            // Substring(3) strips the "row" prefix added above, so each row binds to its property,
            // for example "rowIp" becomes field "Ip".
            category.ChildRows.Cast<BaseRow>().ToList().ForEach(row => row.Properties.FieldName = row.Name.Substring(3));
            this.PropertyGrid.Rows.Add(category);
            this.PropertyGrid.SelectedObject = settings;
            this.Controls.Add(this.PropertyGrid);
            this.PropertyGrid.SetupUI<T>();
            this.Settings.PropertyChanged += this.OnPropertyChanged;
        }

        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(this.Settings);
        }

        public override void SetSettings(string settings)
        {
            // Loading the settings is no change of the user's.
            this.Settings.PropertyChanged -= this.OnPropertyChanged;
            // Keys missing from the JSON leave their properties unchanged rather than reset.
            JsonConvert.PopulateObject(settings, this.Settings);
            this.PropertyGrid.Refresh();
            this.Settings.PropertyChanged += this.OnPropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Settings.PropertyChanged -= this.OnPropertyChanged;
            }

            base.Dispose(disposing);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.FireSettingsChangedEvent();
        }
    }
}
