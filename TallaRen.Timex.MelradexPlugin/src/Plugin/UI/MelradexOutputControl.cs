/*
 * Shows one OutputProperties object in a property grid and exchanges it with the caller as JSON
 * through GetSettings and SetSettings. Edits made in the grid change the object, and the object's
 * PropertyChanged event is passed on through FireSettingsChangedEvent. SetSettings detaches that
 * handler while it loads, so loading does not raise it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexOutputControl : SettingsControl
    {
        readonly OutputProperties settings = new OutputProperties();

        public MelradexOutputControl()
        {
            InitializeComponent();
            
            // InitializeComponent must run first, because SetupUI and Init use the grid it
            // creates.
            SetupUI();

            Init();

            // Runs the grid setup again whenever the culture changes; Dispose removes this
            // handler.
            LocalCulture.Changed += SetupUI;
        }

        void SetupUI()
        {
            propertyGridControl.SetupUI<OutputProperties>();
        }

        private void Init()
        {
            propertyGridControl.SelectedObject = settings;
            settings.PropertyChanged += OnPropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LocalCulture.Changed -= SetupUI;

                settings.PropertyChanged -= OnPropertyChanged;

                components.DoIfNotNull(item => item.Dispose());
            }
            base.Dispose(disposing);
        }


        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(settings);
        }

        public override void SetSettings(string settingsStr)
        {
            settings.PropertyChanged -= OnPropertyChanged;

            // PopulateObject writes only the properties that appear in the JSON into the existing
            // object, so any property not in the JSON keeps its current value.
            JsonConvert.PopulateObject(settingsStr, settings);

            propertyGridControl.Refresh();

            settings.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {           
            FireSettingsChangedEvent();
        }
    }
}
