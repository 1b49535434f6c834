/*
 * Shows a RegistrationPointProperties object in a property grid whose single row picks a
 * CountWorktimeEventBy value from a drop-down list. GetSettings writes the object to JSON and
 * SetSettings fills it from JSON. Its PropertyChanged event is passed on through
 * FireSettingsChangedEvent, except while SetSettings is loading.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;
using RegistrationPointProperties = TallaRen.Timex.MelradexPlugin.Plugin.Properties.RegistrationPointProperties;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexRegistrationPointControl : SettingsControl
    {
        readonly RegistrationPointProperties settings = new RegistrationPointProperties();

        public MelradexRegistrationPointControl()
        {
            InitializeComponent();

            SetupUI();

            propertyGridControl1.SelectedObject = settings;

            // The lookup list is built from the CountWorktimeEventBy enum. The designer shows each
            // item's RecName and stores its RecType in the property.
            repositoryItemLookUpEditType.DataSource = RepositoreFactory.EmumToNamedList<CountWorktimeEventBy>();

            settings.PropertyChanged += OnPropertyChanged;
            LocalCulture.Changed += SetupUI;
        }

        void SetupUI()
        {
            propertyGridControl1.SetupUI<RegistrationPointProperties>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both subscriptions made in the constructor are removed here, because the culture
                // event source may outlive this control.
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

            JsonConvert.PopulateObject(settingsStr, settings);

            propertyGridControl1.Refresh();

            settings.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {           
            FireSettingsChangedEvent();
        }
    }
}
