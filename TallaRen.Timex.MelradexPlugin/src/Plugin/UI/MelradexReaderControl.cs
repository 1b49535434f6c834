/*
 * Edits a ReaderProperties object in a property grid, writes it to JSON in GetSettings and fills
 * it from JSON in SetSettings. Each PropertyChanged from the object is passed on through
 * FireSettingsChangedEvent, except while SetSettings is loading. Unlike the other settings
 * controls, it also checks edits: the grid's ValidatingEditor event sends the pin timeout row and
 * the reset count row to their own ValidationHelper checks.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;
using ReaderProperties = TallaRen.Timex.MelradexPlugin.Plugin.Properties.ReaderProperties;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexReaderControl : SettingsControl
    {
        readonly ReaderProperties settings = new ReaderProperties();

        public MelradexReaderControl()
        {

            InitializeComponent();

            SetupUI();
            propertyGridControl1.SelectedObject = settings;

            settings.PropertyChanged += OnPropertyChanged;
            LocalCulture.Changed += SetupUI;
        }

        void SetupUI()
        {
            propertyGridControl1.SetupUI<ReaderProperties>();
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
            // Detached so that the property writes PopulateObject makes do not each fire a
            // settings-changed event; it is attached again after the grid is refreshed to show the
            // loaded values.
            settings.PropertyChanged -= OnPropertyChanged;

            JsonConvert.PopulateObject(settingsStr, settings);

            propertyGridControl1.Refresh();

            settings.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {           
            FireSettingsChangedEvent();
        }

        private void propertyGridControl1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // A non-string editing value becomes null here and is passed to the validator
            // unchanged.
            var value = propertyGridControl1.EditingValue as string;
            var row = propertyGridControl1.FocusedRow;
            var result = new ValidationResult();

            // The designer masks already limit typing, to 0 through 25 for the pin timeout row and
            // 0 through 255 for the reset count row; these checks run when the editor's value is
            // validated.
            if (row == rowPinTimeout)
            {
                result = ValidationHelper.ValidateMelradexTimeByte(value);
            }
            else if (row == rowFirstCardUnblockResetCount)
            {
                result = ValidationHelper.ValidateByte(value);
            }

            // Any other row keeps the newly constructed ValidationResult, and SetRowError is
            // called for it as well.
            ValidationHelper.SetRowError(e, result);
        }
    }
}
