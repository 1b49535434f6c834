/*
 * Shows an access-control terminal's settings in a DevExpress property grid bound to one
 * AccessControlPanelProperties object, and passes those settings to and from the host as JSON. The
 * constructor builds the row tree, hides rows and empty categories the device does not support,
 * binds the object, then fills the lookup lists. Those lists are refilled on each UI culture
 * change. GetSettings serializes the object, and SetSettings populates the same instance with the
 * change handler detached. SetSettings also reapplies the read-only rules that tie the error-code,
 * object-code and input-format rows to other values. While the handler is attached, every property
 * change is forwarded to the host as a settings change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraVerticalGrid;
using Newtonsoft.Json;
using DevExpress.XtraVerticalGrid.Rows;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    /// <summary>
    /// Hosted through the SettingsControl base: the host reads and writes settings as JSON strings
    /// and learns of edits through FireSettingsChangedEvent.
    /// </summary>
    internal sealed class AccessControlPanelControl : SettingsControl
    {
        /// <summary>
        /// Capability source. It is read during construction for row visibility and algorithms, and
        /// again on each SetWIFormatsStates call for the format-type flag.
        /// </summary>
        private readonly IDeviceInfo deviceInfo;
        /// <summary>
        /// The one object the grid edits and the JSON round-trips. It is never replaced, so
        /// SetSettings writes into it and the grid binding stays valid.
        /// </summary>
        private readonly AccessControlPanelProperties properties = new AccessControlPanelProperties();

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private PropertyGridControl propertyGridControlProps;
        /// <summary>
        /// Dotted-quad mask editor shared by the IP, netmask and gateway rows, with each octet
        /// limited to 0 through 255.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEditNetmask;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditDateFormat;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditNetSpeed;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditSleepModeOption;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditThreshold;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditWiegandOutputFormat;
        /// <summary>
        /// Plain check box shared by most boolean rows, not only the voice row, so changing its
        /// settings changes all of them.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEditVoice;
        private CategoryRow categoryTerminalSettings;
        private EditorRow editorRowTsEthernetIpAddress;
        private EditorRow editorRowTsEthernetSpeed;
        private EditorRow editorRowTsEthernetMask;
        private EditorRow editorRowTsEthernetGateway;
        private CategoryRow categoryWiegandInput;
        private EditorRow editorRowTsWiegandEnterFormat;
        private EditorRow editorRowTsWiegandEnterBitsCount;
        private EditorRow editorRowTsWiegandEnterImpulsDuration;
        private EditorRow editorRowTsWiegandEnterImpulsInterval;
        private CategoryRow categoryWiegandOutput;
        private EditorRow editorRowTsWiegandExitFormat;
        private EditorRow editorRowTsWiegandExitErrorCode;
        private EditorRow editorRowTsWiegandExitObjectCode;
        private EditorRow editorRowTsWiegandExitImpulsDuration;
        private EditorRow editorRowTsWiegandExitImpulsInterval;
        private CategoryRow categoryRecognition;
        private EditorRow editorRowTsRecognition1N;
        private EditorRow editorRowTsRecognition11;
        private EditorRow editorRowTsRecognition11Only;
        private EditorRow editorRowTsRecognitionCardOnly;
        private EditorRow editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd;
        private EditorRow editorRowTsOtherSettingsVremyaPerehodaVRegimBezd;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditBaudRatesDB;
        private LayoutControlItem layoutControlItem1;
        private CategoryRow categoryEthernet;
        private EditorRow editorRowTsRs232Rs485DeviceAddress;
        private CategoryRow categoryRs232Rs485;
        private EditorRow editorRowTsRs232Rs485Speed;
        private CategoryRow categoryAnotherSettings;
        private EditorRow editorRowTsEthernetAllow;
        private EditorRow editorRowTsRs232Allow;
        private EditorRow editorRowTsRs485Allow;
        private CategoryRow categoryRowTcsUSB;
        private EditorRow editorRowTcsUsbDeviceAddress;
        private EditorRow editorRowTsWiegandExitDataType;
        private EditorRow editorRowTsWiegandEnterDataType;
        private EditorRow editorRowTsOtherSettingsMenuExitTimeout;
        private EditorRow editorRowTsOtherSettingsPhotoCapture;
        private EditorRow editorRowTsOtherSettingsWorksCode;
        private EditorRow editorRowTsStatisticSerialNumber;
        private CategoryRow categoryEffecting;
        private EditorRow editorRowTsEffectingDateFormat;
        private EditorRow editorRowTsEffectingVoiceMessages;
        private EditorRow editorRowTsEffectingVolume;
        private EditorRow editorRowTsEffectingButtonsSound;
        private EditorRow editorRowTsEffectingPhotoOutput;
        private EditorRow editorRowTsEffectingNameOutput;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditWiegandDataType;
        private EditorRow editorRowAlgoVersion;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditAlgoVersion;
        private RepositoryItemTrackBar repositoryItemTrackBarVolume;
        private EditorRow editorRowTsWiegandExitErrorCodeChecker;
        /// <summary>
        /// Its CheckStateChanged handler, attached in the constructor, toggles the error-code row's
        /// read-only state.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEditCheckWOFailedIDUI;
        private EditorRow editorRowTsWiegandExitObjectCodeChecker;
        /// <summary>
        /// Its CheckStateChanged handler, attached in the constructor, toggles the object-code
        /// row's read-only state.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEditSiteCodeUI;
        private EditorRow editorRowTsOtherSettingsAutomaticRecognition;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditCaptureModeOption;
        private EditorRow editorRowTsFaceRecognition1N;
        private EditorRow editorRowTsFaceRecognition11;
        private EditorRow editorRowTsOtherSettingsPhotoRotateAngle;
        /// <summary>
        /// Rotate-angle editor that takes integers only, from -180 to 180. The MinValue bits set
        /// the decimal sign flag, giving the negative bound.
        /// </summary>
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEditTurnOffMonitoring;
        private RepositoryItemLookUpEdit repositoryItemLookUpEditWIFormatType;
        private PGridEditorRow editorRowTsWiegandEnterFormatType;
        /// <summary>
        /// SetWIFormatsStates switches its ReadOnly flag, and only the Wiegand input format row
        /// uses this item.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEditWIFormat;
        private PGridEditorRow rowFirmware;
        private PGridEditorRow rowUsersCountInfo;
        private PGridEditorRow rowEventsCountInfo;
        private PGridEditorRow rowVeinsCountInfo;
        private PGridEditorRow rowLastSynchronizationTime;
        private PGridEditorRow rowDeviceTime;
        private RepositoryItemDateEdit repositoryItemDateEditTime;
        private CategoryRow categoryInformation;
        private PGridEditorRow rowMonitoring;
        /// <summary>
        /// Shared numeric editor for the device address, Wiegand bit count, pulse, code and
        /// sleep-timeout rows. Its regex mask and MaxValue both cap input at int.MaxValue,
        /// 2147483647, and the mask admits no sign.
        /// </summary>
        private RepositoryItemSpinEdit repositoryItemSpinEditDecimal;

        /// <summary>
        /// The step order is required: rows exist only after InitializeComponent, visibility is
        /// settled before binding, and the change handler is attached after binding.
        /// </summary>
        public AccessControlPanelControl(IDeviceInfo deviceInfo)
        {
            this.deviceInfo = deviceInfo;
            this.InitializeComponent();
            // Row visibility is decided from device capabilities before the properties object is
            // bound to the grid.
            this.InitPropertiesByDeviceInfo();

            // From here the grid reads and writes this object directly, and each row's FieldName
            // resolves against its properties.
            this.propertyGridControlProps.SelectedObject = this.properties;
            // Subscribe after binding, so the initial binding does not report a change.
            this.properties.PropertyChanged += this.OnPropertyChanged;
            this.SetupUI();
            // Lookup lists and the information caption are rebuilt whenever the UI culture
            // changes, so their texts follow the new language.
            LocalCulture.Changed += this.SetupUI;
            // Object code is editable only while the site-code flag is set. This uses the same
            // rule as SetWoFailedIDAndSiteCodeRepState.
            this.repositoryItemCheckEditSiteCodeUI.CheckStateChanged += (s, e) =>
            {
                // Commits the check box's edit to the bound object first, so IsWOSiteCode already
                // holds the new state when it is read below.
                this.propertyGridControlProps.PostEditor();
                if (this.properties != null)
                {
                    this.editorRowTsWiegandExitObjectCode.Properties.ReadOnly = !this.properties.IsWOSiteCode;
                }
            };
            // Error code is editable only while the failed-ID flag is set.
            this.repositoryItemCheckEditCheckWOFailedIDUI.CheckStateChanged += (s, e) =>
            {
                // The value is posted before IsWOFailedID is read, for the same reason as in the
                // site-code handler.
                this.propertyGridControlProps.PostEditor();
                if (this.properties != null)
                {
                    this.editorRowTsWiegandExitErrorCode.Properties.ReadOnly = !this.properties.IsWOFailedID;
                }
            };
            this.repositoryItemLookUpEditWIFormatType.EditValueChanged += (s, e) =>
            {
                // Commit the lookup's pending value to the properties object first. Otherwise
                // SetWIFormatsStates would still read the previous WIFormatType.
                this.propertyGridControlProps.PostEditor();
                this.SetWIFormatsStates();
            };
        }

        /// <summary>
        /// Shows only the rows the device supports, then hides categories left with no visible
        /// rows.
        /// </summary>
        private void InitPropertiesByDeviceInfo()
        {
            var setter = new DevicePropertiesSetter(this.propertyGridControlProps);
            // Visibility is worked out from deviceInfo against the AccessControlPanelProperties
            // type, before the grid is bound to an instance.
            setter.SetRowsVisibility(this.deviceInfo, typeof(AccessControlPanelProperties));

            this.propertyGridControlProps.BeginDataUpdate();
            // The rotate-angle row has no capability of its own. It follows the photo-capture row,
            // so it must be set after SetRowsVisibility.
            this.editorRowTsOtherSettingsPhotoRotateAngle.Visible =
                this.editorRowTsOtherSettingsPhotoCapture.Visible;

            // The algorithm row's visibility comes from GetAlgos rather than from a capability
            // flag, so it is set separately here.
            this.SetAvailableAlgoVersions();
            // This must run after every row visibility change, including the algorithm row, or a
            // category could stay visible while empty.
            setter.HideEmptyCategories();
            // EndDataUpdate applies the batched visibility changes in one pass. Refresh then
            // repaints the grid.
            this.propertyGridControlProps.EndDataUpdate();
            this.propertyGridControlProps.Refresh();
        }

        /// <summary>
        /// Example: the device reports the format-type option and Manual is chosen, so ReadOnly is
        /// false and the row is enabled. Switching to any other type sets ReadOnly to true and
        /// disables the row. Runs from SetSettings and from the format-type lookup handler.
        /// </summary>
        private void SetWIFormatsStates()
        {
            // The format text is locked only when the device reports the format-type option and a
            // non-manual type is chosen. If the device lacks that option, the format stays
            // editable whatever type is set.
            this.repositoryItemTextEditWIFormat.ReadOnly = this.properties.WIFormatType != TerminalWiegandType.Manual &&
                                                           this.deviceInfo.TsWiegandEnterFormatType;
            // The row's Enabled state mirrors the editor's ReadOnly flag, so both change together.
            this.editorRowTsWiegandEnterFormat.Enabled = !this.repositoryItemTextEditWIFormat.ReadOnly;
        }

        /// <summary>
        /// Serializes the current properties. SetSettings compares against this same form to detect
        /// an unchanged string.
        /// </summary>
        public override string GetSettings() => JsonConvert.SerializeObject(this.properties);

        /// <summary>
        /// Loads a JSON string in the form GetSettings produces. Example: passing back exactly what
        /// GetSettings just returned hits the early return, so nothing is repopulated, refreshed or
        /// reported.
        /// </summary>
        public override void SetSettings(string settings)
        {
            // Skip the reload when the incoming JSON matches what this panel would serialize now,
            // so an unchanged settings string does not repopulate and refresh the grid.
            if (JsonConvert.SerializeObject(this.properties) == settings)
            {
                return;
            }

            // Detach the change handler while populating, so that loading stored settings does not
            // raise a settings-changed notification for each property Json.NET assigns.
            this.properties.PropertyChanged -= this.OnPropertyChanged;
            // PopulateObject only overwrites members present in the JSON. Members absent from the
            // string keep their current values rather than being reset to defaults.
            settings.IfNotNull(item => JsonConvert.PopulateObject(item, this.properties));
            // Read-only states depend on the values just loaded, so they are re-applied here. The
            // check-box handlers only run on user edits.
            this.SetWoFailedIDAndSiteCodeRepState();
            this.SetWIFormatsStates();
            // Repaints the grid so the loaded values and the new read-only states are shown.
            this.propertyGridControlProps.Refresh();
            // Reattach only after all loading and UI syncing is done, so later edits again notify
            // the host.
            this.properties.PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>
        /// Lists the fingerprint algorithms the device offers. The grid shows each pair's Key and
        /// stores its FingerPrintType Value.
        /// </summary>
        private void SetAvailableAlgoVersions()
        {
            var algos = this.deviceInfo.GetAlgos();
            // With no algorithms the row is hidden, and HideEmptyCategories may then drop the
            // whole recognition category if nothing else in it is visible.
            this.editorRowAlgoVersion.Visible = algos.Any();
            // The list is materialized once, so the lookup does not re-enumerate GetAlgos.
            this.repositoryItemLookUpEditAlgoVersion.DataSource = algos.ToArray();
            // nameof yields "Key" and "Value", which match the Key column declared for this lookup
            // in InitializeComponent.
            this.repositoryItemLookUpEditAlgoVersion.DisplayMember = nameof(KeyValuePair<string, FingerPrintType>.Key);
            this.repositoryItemLookUpEditAlgoVersion.ValueMember = nameof(KeyValuePair<string, FingerPrintType>.Value);
        }

        /// <summary>
        /// Locks the Wiegand output error-code and object-code rows unless their enabling flags are
        /// set.
        /// </summary>
        private void SetWoFailedIDAndSiteCodeRepState()
        {
            // Leaves the row states untouched when no object is present.
            if (this.properties == null)
            {
                return;
            }

            // Each code row is editable only while its flag is true. These are the same rules the
            // check-box handlers apply on user edits.
            this.editorRowTsWiegandExitErrorCode.Properties.ReadOnly = !this.properties.IsWOFailedID;
            this.editorRowTsWiegandExitObjectCode.Properties.ReadOnly = !this.properties.IsWOSiteCode;
        }

        /// <summary>
        /// Reassigns every lookup data source from RepositoreFactory. It runs at construction and
        /// again on each culture change.
        /// </summary>
        private void SetupUI()
        {
            // Each list is shown through the RecName display member and stored through the RecType
            // value member set in InitializeComponent. The threshold list feeds all four threshold
            // rows, and the data-type list feeds both the input and output data-type rows.
            this.repositoryItemLookUpEditBaudRatesDB.DataSource = RepositoreFactory.GetBaudRatesList();
            this.repositoryItemLookUpEditNetSpeed.DataSource = RepositoreFactory.GetNetworkSpeedList();
            this.repositoryItemLookUpEditWiegandOutputFormat.DataSource = RepositoreFactory.GetWiegandOutputFormatList();
            this.repositoryItemLookUpEditThreshold.DataSource = RepositoreFactory.GetThresholdList();
            this.repositoryItemLookUpEditSleepModeOption.DataSource = RepositoreFactory.GetSleepModeList();
            this.repositoryItemLookUpEditCaptureModeOption.DataSource = RepositoreFactory.GetCaptureModeList();
            this.repositoryItemLookUpEditDateFormat.DataSource = RepositoreFactory.GetDateFormatList();
            this.repositoryItemLookUpEditWiegandDataType.DataSource = RepositoreFactory.GetWiegandDataType();
            this.repositoryItemLookUpEditWIFormatType.DataSource = RepositoreFactory.GetWiegandFormatType();
            // Applies grid setup for the AccessControlPanelProperties type after the data sources
            // are in place.
            this.propertyGridControlProps.SetupUI<AccessControlPanelProperties>();
            // categoryInformation gets no caption in InitializeComponent, so this is its only
            // caption source. It is re-read from resources on each culture change.
            this.categoryInformation.Properties.Caption = ResManager.SystemInformation;
        }

        /// <summary>
        /// Any property edit is forwarded to the host as a settings change.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) =>
            this.FireSettingsChangedEvent();

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Unsubscribed even when disposing is false, so the culture event keeps no delegate to
            // this control and no later culture change calls SetupUI on it.
            LocalCulture.Changed -= this.SetupUI;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid. One root Device category holds the information, Ethernet, RS232/RS485,
        /// Wiegand input, Wiegand output, biometric, categoryEffecting and other categories, in
        /// that order. Each editor row binds by FieldName to a property of the bound object, so
        /// renaming a property needs the FieldName string changed too. Several repository items are
        /// shared by many rows. The information rows are read-only and cannot take focus, and their
        /// times display as dd.MM.yyyy HH:mm:ss. BeginInit and EndInit bracket all setup so the
        /// components apply it as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.editorRowTsOtherSettingsWorksCode = new EditorRow();
            this.categoryRowTcsUSB = new CategoryRow();
            this.editorRowTcsUsbDeviceAddress = new EditorRow();
            this.repositoryItemSpinEditDecimal = new RepositoryItemSpinEdit();
            this.editorRowTsStatisticSerialNumber = new EditorRow();
            this.layoutControl1 = new LayoutControl();
            this.propertyGridControlProps = new PropertyGridControl();
            this.repositoryItemTextEditNetmask = new RepositoryItemTextEdit();
            this.repositoryItemLookUpEditDateFormat = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditNetSpeed = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditSleepModeOption = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditThreshold = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditWiegandOutputFormat = new RepositoryItemLookUpEdit();
            this.repositoryItemCheckEditVoice = new RepositoryItemCheckEdit();
            this.repositoryItemLookUpEditBaudRatesDB = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditWiegandDataType = new RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditAlgoVersion = new RepositoryItemLookUpEdit();
            this.repositoryItemTrackBarVolume = new RepositoryItemTrackBar();
            this.repositoryItemCheckEditCheckWOFailedIDUI = new RepositoryItemCheckEdit();
            this.repositoryItemCheckEditSiteCodeUI = new RepositoryItemCheckEdit();
            this.repositoryItemLookUpEditCaptureModeOption = new RepositoryItemLookUpEdit();
            this.repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
            this.repositoryItemCheckEditTurnOffMonitoring = new RepositoryItemCheckEdit();
            this.repositoryItemLookUpEditWIFormatType = new RepositoryItemLookUpEdit();
            this.repositoryItemTextEditWIFormat = new RepositoryItemTextEdit();
            this.repositoryItemDateEditTime = new RepositoryItemDateEdit();
            this.categoryTerminalSettings = new CategoryRow();
            this.categoryInformation = new CategoryRow();
            this.rowFirmware = new PGridEditorRow();
            this.rowEventsCountInfo = new PGridEditorRow();
            this.rowUsersCountInfo = new PGridEditorRow();
            this.rowVeinsCountInfo = new PGridEditorRow();
            this.rowLastSynchronizationTime = new PGridEditorRow();
            this.rowDeviceTime = new PGridEditorRow();
            this.categoryEthernet = new CategoryRow();
            this.editorRowTsEthernetIpAddress = new EditorRow();
            this.editorRowTsEthernetMask = new EditorRow();
            this.editorRowTsEthernetGateway = new EditorRow();
            this.editorRowTsEthernetSpeed = new EditorRow();
            this.editorRowTsEthernetAllow = new EditorRow();
            this.rowMonitoring = new PGridEditorRow();
            this.categoryRs232Rs485 = new CategoryRow();
            this.editorRowTsRs232Rs485Speed = new EditorRow();
            this.editorRowTsRs232Rs485DeviceAddress = new EditorRow();
            this.editorRowTsRs232Allow = new EditorRow();
            this.editorRowTsRs485Allow = new EditorRow();
            this.categoryWiegandInput = new CategoryRow();
            this.editorRowTsWiegandEnterFormatType = new PGridEditorRow();
            this.editorRowTsWiegandEnterFormat = new EditorRow();
            this.editorRowTsWiegandEnterBitsCount = new EditorRow();
            this.editorRowTsWiegandEnterImpulsDuration = new EditorRow();
            this.editorRowTsWiegandEnterImpulsInterval = new EditorRow();
            this.editorRowTsWiegandEnterDataType = new EditorRow();
            this.categoryWiegandOutput = new CategoryRow();
            this.editorRowTsWiegandExitFormat = new EditorRow();
            this.editorRowTsWiegandExitErrorCodeChecker = new EditorRow();
            this.editorRowTsWiegandExitErrorCode = new EditorRow();
            this.editorRowTsWiegandExitObjectCodeChecker = new EditorRow();
            this.editorRowTsWiegandExitObjectCode = new EditorRow();
            this.editorRowTsWiegandExitImpulsDuration = new EditorRow();
            this.editorRowTsWiegandExitImpulsInterval = new EditorRow();
            this.editorRowTsWiegandExitDataType = new EditorRow();
            this.categoryRecognition = new CategoryRow();
            this.editorRowTsRecognition1N = new EditorRow();
            this.editorRowTsRecognition11 = new EditorRow();
            this.editorRowTsRecognition11Only = new EditorRow();
            this.editorRowTsRecognitionCardOnly = new EditorRow();
            this.editorRowAlgoVersion = new EditorRow();
            this.editorRowTsFaceRecognition1N = new EditorRow();
            this.editorRowTsFaceRecognition11 = new EditorRow();
            this.categoryEffecting = new CategoryRow();
            this.editorRowTsEffectingDateFormat = new EditorRow();
            this.editorRowTsEffectingVoiceMessages = new EditorRow();
            this.editorRowTsEffectingVolume = new EditorRow();
            this.editorRowTsEffectingButtonsSound = new EditorRow();
            this.editorRowTsEffectingPhotoOutput = new EditorRow();
            this.editorRowTsEffectingNameOutput = new EditorRow();
            this.categoryAnotherSettings = new CategoryRow();
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd = new EditorRow();
            this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd = new EditorRow();
            this.editorRowTsOtherSettingsMenuExitTimeout = new EditorRow();
            this.editorRowTsOtherSettingsPhotoCapture = new EditorRow();
            this.editorRowTsOtherSettingsPhotoRotateAngle = new EditorRow();
            this.editorRowTsOtherSettingsAutomaticRecognition = new EditorRow();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)this.repositoryItemSpinEditDecimal).BeginInit();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.propertyGridControlProps).BeginInit();
            ((ISupportInitialize)this.repositoryItemTextEditNetmask).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditDateFormat).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditNetSpeed).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditSleepModeOption).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditThreshold).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWiegandOutputFormat).BeginInit();
            ((ISupportInitialize)this.repositoryItemCheckEditVoice).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditBaudRatesDB).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWiegandDataType).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditAlgoVersion).BeginInit();
            ((ISupportInitialize)this.repositoryItemTrackBarVolume).BeginInit();
            ((ISupportInitialize)this.repositoryItemCheckEditCheckWOFailedIDUI).BeginInit();
            ((ISupportInitialize)this.repositoryItemCheckEditSiteCodeUI).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditCaptureModeOption).BeginInit();
            ((ISupportInitialize)this.repositoryItemSpinEdit1).BeginInit();
            ((ISupportInitialize)this.repositoryItemCheckEditTurnOffMonitoring).BeginInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWIFormatType).BeginInit();
            ((ISupportInitialize)this.repositoryItemTextEditWIFormat).BeginInit();
            ((ISupportInitialize)this.repositoryItemDateEditTime).BeginInit();
            ((ISupportInitialize)this.repositoryItemDateEditTime.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            this.SuspendLayout();
            //
            // editorRowTsOtherSettingsWorksCode
            //
            this.editorRowTsOtherSettingsWorksCode.Name = "editorRowTsOtherSettingsWorksCode";
            this.editorRowTsOtherSettingsWorksCode.Properties.Caption = "OtherSettingsWorksCode";
            //
            // categoryRowTcsUSB
            //
            this.categoryRowTcsUSB.ChildRows.AddRange(new BaseRow[] { this.editorRowTcsUsbDeviceAddress });
            this.categoryRowTcsUSB.Name = "categoryRowTcsUSB";
            this.categoryRowTcsUSB.Properties.Caption = "USB";
            this.categoryRowTcsUSB.Visible = false;
            //
            // editorRowTcsUsbDeviceAddress
            //
            this.editorRowTcsUsbDeviceAddress.Name = "editorRowTcsUsbDeviceAddress";
            this.editorRowTcsUsbDeviceAddress.Properties.Caption = "DevIDDevUI";
            this.editorRowTcsUsbDeviceAddress.Properties.FieldName = "DeviceId";
            this.editorRowTcsUsbDeviceAddress.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // repositoryItemSpinEditDecimal
            //
            this.repositoryItemSpinEditDecimal.AutoHeight = false;
            this.repositoryItemSpinEditDecimal.EditFormat.FormatType = FormatType.Numeric;
            this.repositoryItemSpinEditDecimal.Mask.EditMask = "(\\d|\\d{1,9}|1\\d{1,9}|20\\d{8}|213\\d{7}|2146\\d{6}|21473\\d{5}|214747\\d{4}|2147482\\d{3}|21474835\\d{2}|214748364[0-7])";
            this.repositoryItemSpinEditDecimal.Mask.MaskType = MaskType.RegEx;
            this.repositoryItemSpinEditDecimal.MaxValue = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            this.repositoryItemSpinEditDecimal.Name = "repositoryItemSpinEditDecimal";
            //
            // editorRowTsStatisticSerialNumber
            //
            this.editorRowTsStatisticSerialNumber.Name = "editorRowTsStatisticSerialNumber";
            this.editorRowTsStatisticSerialNumber.Properties.Caption = "StatisticSerialNumber";
            //
            // layoutControl1
            //
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.propertyGridControlProps);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new Size(524, 613);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            //
            // propertyGridControlProps
            //
            this.propertyGridControlProps.Appearance.DisabledRecordValue.Options.UseFont = true;
            this.propertyGridControlProps.Appearance.ModifiedRecordValue.Options.UseFont = true;
            this.propertyGridControlProps.Appearance.RecordValue.Options.UseFont = true;
            this.propertyGridControlProps.BorderStyle = BorderStyles.NoBorder;
            this.propertyGridControlProps.Cursor = Cursors.SizeNS;
            this.propertyGridControlProps.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.propertyGridControlProps.Location = new Point(2, 2);
            this.propertyGridControlProps.Name = "propertyGridControlProps";
            this.propertyGridControlProps.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControlProps.RecordWidth = 103;
            this.propertyGridControlProps.RepositoryItems.AddRange(new RepositoryItem[]
            {
                this.repositoryItemTextEditNetmask,
                this.repositoryItemLookUpEditDateFormat,
                this.repositoryItemLookUpEditNetSpeed,
                this.repositoryItemLookUpEditSleepModeOption,
                this.repositoryItemLookUpEditThreshold,
                this.repositoryItemLookUpEditWiegandOutputFormat,
                this.repositoryItemCheckEditVoice,
                this.repositoryItemLookUpEditBaudRatesDB,
                this.repositoryItemSpinEditDecimal,
                this.repositoryItemLookUpEditWiegandDataType,
                this.repositoryItemLookUpEditAlgoVersion,
                this.repositoryItemTrackBarVolume,
                this.repositoryItemCheckEditCheckWOFailedIDUI,
                this.repositoryItemCheckEditSiteCodeUI,
                this.repositoryItemLookUpEditCaptureModeOption,
                this.repositoryItemSpinEdit1,
                this.repositoryItemCheckEditTurnOffMonitoring,
                this.repositoryItemLookUpEditWIFormatType,
                this.repositoryItemTextEditWIFormat,
                this.repositoryItemDateEditTime
            });
            this.propertyGridControlProps.RowHeaderWidth = 97;
            this.propertyGridControlProps.Rows.AddRange(new BaseRow[] { this.categoryTerminalSettings });
            this.propertyGridControlProps.Size = new Size(520, 609);
            this.propertyGridControlProps.TabIndex = 5;
            //
            // repositoryItemTextEditNetmask
            //
            this.repositoryItemTextEditNetmask.AutoHeight = false;
            this.repositoryItemTextEditNetmask.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.repositoryItemTextEditNetmask.Mask.MaskType = MaskType.RegEx;
            this.repositoryItemTextEditNetmask.Name = "repositoryItemTextEditNetmask";
            //
            // repositoryItemLookUpEditDateFormat
            //
            this.repositoryItemLookUpEditDateFormat.AutoHeight = false;
            this.repositoryItemLookUpEditDateFormat.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditDateFormat.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditDateFormat.DisplayMember = "RecName";
            this.repositoryItemLookUpEditDateFormat.Name = "repositoryItemLookUpEditDateFormat";
            this.repositoryItemLookUpEditDateFormat.NullText = "";
            this.repositoryItemLookUpEditDateFormat.ShowHeader = false;
            this.repositoryItemLookUpEditDateFormat.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditNetSpeed
            //
            this.repositoryItemLookUpEditNetSpeed.AutoHeight = false;
            this.repositoryItemLookUpEditNetSpeed.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditNetSpeed.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditNetSpeed.DisplayMember = "RecName";
            this.repositoryItemLookUpEditNetSpeed.Name = "repositoryItemLookUpEditNetSpeed";
            this.repositoryItemLookUpEditNetSpeed.NullText = "";
            this.repositoryItemLookUpEditNetSpeed.ShowHeader = false;
            this.repositoryItemLookUpEditNetSpeed.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditSleepModeOption
            //
            this.repositoryItemLookUpEditSleepModeOption.AutoHeight = false;
            this.repositoryItemLookUpEditSleepModeOption.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditSleepModeOption.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditSleepModeOption.DisplayMember = "RecName";
            this.repositoryItemLookUpEditSleepModeOption.Name = "repositoryItemLookUpEditSleepModeOption";
            this.repositoryItemLookUpEditSleepModeOption.NullText = "";
            this.repositoryItemLookUpEditSleepModeOption.ShowHeader = false;
            this.repositoryItemLookUpEditSleepModeOption.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditThreshold
            //
            this.repositoryItemLookUpEditThreshold.AutoHeight = false;
            this.repositoryItemLookUpEditThreshold.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditThreshold.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditThreshold.DisplayMember = "RecName";
            this.repositoryItemLookUpEditThreshold.Name = "repositoryItemLookUpEditThreshold";
            this.repositoryItemLookUpEditThreshold.NullText = "";
            this.repositoryItemLookUpEditThreshold.ShowHeader = false;
            this.repositoryItemLookUpEditThreshold.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditWiegandOutputFormat
            //
            this.repositoryItemLookUpEditWiegandOutputFormat.AutoHeight = false;
            this.repositoryItemLookUpEditWiegandOutputFormat.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditWiegandOutputFormat.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditWiegandOutputFormat.DisplayMember = "RecName";
            this.repositoryItemLookUpEditWiegandOutputFormat.Name = "repositoryItemLookUpEditWiegandOutputFormat";
            this.repositoryItemLookUpEditWiegandOutputFormat.NullText = "";
            this.repositoryItemLookUpEditWiegandOutputFormat.ShowHeader = false;
            this.repositoryItemLookUpEditWiegandOutputFormat.ValueMember = "RecType";
            //
            // repositoryItemCheckEditVoice
            //
            this.repositoryItemCheckEditVoice.AutoHeight = false;
            this.repositoryItemCheckEditVoice.Name = "repositoryItemCheckEditVoice";
            //
            // repositoryItemLookUpEditBaudRatesDB
            //
            this.repositoryItemLookUpEditBaudRatesDB.AutoHeight = false;
            this.repositoryItemLookUpEditBaudRatesDB.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditBaudRatesDB.Columns.AddRange(new LookUpColumnInfo[]
            {
                new LookUpColumnInfo("RecName", "Name5"),
                new LookUpColumnInfo("RecType", "Name7", 20, FormatType.None, "", false, HorzAlignment.Default, ColumnSortOrder.Ascending)
            });
            this.repositoryItemLookUpEditBaudRatesDB.DisplayMember = "RecName";
            this.repositoryItemLookUpEditBaudRatesDB.Name = "repositoryItemLookUpEditBaudRatesDB";
            this.repositoryItemLookUpEditBaudRatesDB.NullText = "";
            this.repositoryItemLookUpEditBaudRatesDB.ShowHeader = false;
            this.repositoryItemLookUpEditBaudRatesDB.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditWiegandDataType
            //
            this.repositoryItemLookUpEditWiegandDataType.AutoHeight = false;
            this.repositoryItemLookUpEditWiegandDataType.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditWiegandDataType.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditWiegandDataType.DisplayMember = "RecName";
            this.repositoryItemLookUpEditWiegandDataType.Name = "repositoryItemLookUpEditWiegandDataType";
            this.repositoryItemLookUpEditWiegandDataType.NullText = "";
            this.repositoryItemLookUpEditWiegandDataType.ShowHeader = false;
            this.repositoryItemLookUpEditWiegandDataType.ValueMember = "RecType";
            //
            // repositoryItemLookUpEditAlgoVersion
            //
            this.repositoryItemLookUpEditAlgoVersion.AutoHeight = false;
            this.repositoryItemLookUpEditAlgoVersion.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditAlgoVersion.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("Key", "Name22") });
            this.repositoryItemLookUpEditAlgoVersion.Name = "repositoryItemLookUpEditAlgoVersion";
            this.repositoryItemLookUpEditAlgoVersion.NullText = "";
            this.repositoryItemLookUpEditAlgoVersion.ShowHeader = false;
            //
            // repositoryItemTrackBarVolume
            //
            this.repositoryItemTrackBarVolume.Maximum = 100;
            this.repositoryItemTrackBarVolume.Name = "repositoryItemTrackBarVolume";
            this.repositoryItemTrackBarVolume.ShowValueToolTip = true;
            //
            // repositoryItemCheckEditCheckWOFailedIDUI
            //
            this.repositoryItemCheckEditCheckWOFailedIDUI.AutoHeight = false;
            this.repositoryItemCheckEditCheckWOFailedIDUI.Name = "repositoryItemCheckEditCheckWOFailedIDUI";
            //
            // repositoryItemCheckEditSiteCodeUI
            //
            this.repositoryItemCheckEditSiteCodeUI.AutoHeight = false;
            this.repositoryItemCheckEditSiteCodeUI.Name = "repositoryItemCheckEditSiteCodeUI";
            //
            // repositoryItemLookUpEditCaptureModeOption
            //
            this.repositoryItemLookUpEditCaptureModeOption.AutoHeight = false;
            this.repositoryItemLookUpEditCaptureModeOption.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditCaptureModeOption.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "Имя3") });
            this.repositoryItemLookUpEditCaptureModeOption.DisplayMember = "RecName";
            this.repositoryItemLookUpEditCaptureModeOption.Name = "repositoryItemLookUpEditCaptureModeOption";
            this.repositoryItemLookUpEditCaptureModeOption.NullText = "";
            this.repositoryItemLookUpEditCaptureModeOption.ShowHeader = false;
            this.repositoryItemLookUpEditCaptureModeOption.ValueMember = "RecType";
            //
            // repositoryItemSpinEdit1
            //
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "d";
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] { 180, 0, 0, 0 });
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] { 180, 0, 0, int.MinValue });
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            //
            // repositoryItemCheckEditTurnOffMonitoring
            //
            this.repositoryItemCheckEditTurnOffMonitoring.AutoHeight = false;
            this.repositoryItemCheckEditTurnOffMonitoring.Name = "repositoryItemCheckEditTurnOffMonitoring";
            //
            // repositoryItemLookUpEditWIFormatType
            //
            this.repositoryItemLookUpEditWIFormatType.AutoHeight = false;
            this.repositoryItemLookUpEditWIFormatType.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemLookUpEditWIFormatType.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("RecName", "RecName") });
            this.repositoryItemLookUpEditWIFormatType.DisplayMember = "RecName";
            this.repositoryItemLookUpEditWIFormatType.Name = "repositoryItemLookUpEditWIFormatType";
            this.repositoryItemLookUpEditWIFormatType.NullText = "";
            this.repositoryItemLookUpEditWIFormatType.ShowHeader = false;
            this.repositoryItemLookUpEditWIFormatType.ValueMember = "RecType";
            //
            // repositoryItemTextEditWIFormat
            //
            this.repositoryItemTextEditWIFormat.AutoHeight = false;
            this.repositoryItemTextEditWIFormat.Name = "repositoryItemTextEditWIFormat";
            //
            // repositoryItemDateEditTime
            //
            this.repositoryItemDateEditTime.AutoHeight = false;
            this.repositoryItemDateEditTime.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemDateEditTime.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemDateEditTime.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemDateEditTime.DisplayFormat.FormatType = FormatType.DateTime;
            this.repositoryItemDateEditTime.EditFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemDateEditTime.EditFormat.FormatType = FormatType.DateTime;
            this.repositoryItemDateEditTime.Mask.EditMask = "dd.MM.yyyy HH:mm:ss";
            this.repositoryItemDateEditTime.Name = "repositoryItemDateEditTime";
            this.repositoryItemDateEditTime.NullDate = "";
            this.repositoryItemDateEditTime.ReadOnly = true;
            //
            // categoryTerminalSettings
            //
            this.categoryTerminalSettings.ChildRows.AddRange(new BaseRow[]
            {
                this.categoryInformation,
                this.categoryEthernet,
                this.categoryRs232Rs485,
                this.categoryWiegandInput,
                this.categoryWiegandOutput,
                this.categoryRecognition,
                this.categoryEffecting,
                this.categoryAnotherSettings
            });
            this.categoryTerminalSettings.Height = 19;
            this.categoryTerminalSettings.Name = "categoryTerminalSettings";
            this.categoryTerminalSettings.Properties.Caption = "Device";
            //
            // categoryInformation
            //
            this.categoryInformation.ChildRows.AddRange(new BaseRow[]
            {
                this.rowFirmware,
                this.rowEventsCountInfo,
                this.rowUsersCountInfo,
                this.rowVeinsCountInfo,
                this.rowLastSynchronizationTime,
                this.rowDeviceTime
            });
            this.categoryInformation.Name = "categoryInformation";
            //
            // rowFirmware
            //
            this.rowFirmware.Name = "rowFirmware";
            this.rowFirmware.OptionsRow.AllowFocus = false;
            this.rowFirmware.Properties.FieldName = "Firmware";
            this.rowFirmware.Properties.ReadOnly = true;
            //
            // rowEventsCountInfo
            //
            this.rowEventsCountInfo.Name = "rowEventsCountInfo";
            this.rowEventsCountInfo.OptionsRow.AllowFocus = false;
            this.rowEventsCountInfo.Properties.FieldName = "EventsCountInfo";
            this.rowEventsCountInfo.Properties.ReadOnly = true;
            //
            // rowUsersCountInfo
            //
            this.rowUsersCountInfo.Name = "rowUsersCountInfo";
            this.rowUsersCountInfo.OptionsRow.AllowFocus = false;
            this.rowUsersCountInfo.Properties.FieldName = "UsersCountInfo";
            this.rowUsersCountInfo.Properties.ReadOnly = true;
            //
            // rowVeinsCountInfo
            //
            this.rowVeinsCountInfo.Name = "rowVeinsCountInfo";
            this.rowVeinsCountInfo.OptionsRow.AllowFocus = false;
            this.rowVeinsCountInfo.Properties.FieldName = "VeinsCountInfo";
            this.rowVeinsCountInfo.Properties.ReadOnly = true;
            //
            // rowLastSynchronizationTime
            //
            this.rowLastSynchronizationTime.Name = "rowLastSynchronizationTime";
            this.rowLastSynchronizationTime.OptionsRow.AllowFocus = false;
            this.rowLastSynchronizationTime.Properties.FieldName = "LastSynchronizationTime";
            this.rowLastSynchronizationTime.Properties.Format.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.rowLastSynchronizationTime.Properties.Format.FormatType = FormatType.DateTime;
            this.rowLastSynchronizationTime.Properties.ReadOnly = true;
            //
            // rowDeviceTime
            //
            this.rowDeviceTime.Name = "rowDeviceTime";
            this.rowDeviceTime.OptionsRow.AllowFocus = false;
            this.rowDeviceTime.Properties.FieldName = "DeviceTime";
            this.rowDeviceTime.Properties.Format.FormatString = "dd.MM.yyyy HH:mm:ss";
            this.rowDeviceTime.Properties.Format.FormatType = FormatType.DateTime;
            this.rowDeviceTime.Properties.ReadOnly = true;
            //
            // categoryEthernet
            //
            this.categoryEthernet.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsEthernetIpAddress,
                this.editorRowTsEthernetMask,
                this.editorRowTsEthernetGateway,
                this.editorRowTsEthernetSpeed,
                this.editorRowTsEthernetAllow,
                this.rowMonitoring
            });
            this.categoryEthernet.Height = 15;
            this.categoryEthernet.Name = "categoryEthernet";
            this.categoryEthernet.Properties.Caption = "Ethernet";
            //
            // editorRowTsEthernetIpAddress
            //
            this.editorRowTsEthernetIpAddress.Height = 19;
            this.editorRowTsEthernetIpAddress.Name = "editorRowTsEthernetIpAddress";
            this.editorRowTsEthernetIpAddress.Properties.Caption = "IP";
            this.editorRowTsEthernetIpAddress.Properties.FieldName = "Ip";
            this.editorRowTsEthernetIpAddress.Properties.RowEdit = this.repositoryItemTextEditNetmask;
            //
            // editorRowTsEthernetMask
            //
            this.editorRowTsEthernetMask.Name = "editorRowTsEthernetMask";
            this.editorRowTsEthernetMask.Properties.Caption = "Netmask";
            this.editorRowTsEthernetMask.Properties.FieldName = "Netmask";
            this.editorRowTsEthernetMask.Properties.RowEdit = this.repositoryItemTextEditNetmask;
            //
            // editorRowTsEthernetGateway
            //
            this.editorRowTsEthernetGateway.Height = 16;
            this.editorRowTsEthernetGateway.Name = "editorRowTsEthernetGateway";
            this.editorRowTsEthernetGateway.Properties.Caption = "Gateway";
            this.editorRowTsEthernetGateway.Properties.FieldName = "Gateway";
            this.editorRowTsEthernetGateway.Properties.RowEdit = this.repositoryItemTextEditNetmask;
            //
            // editorRowTsEthernetSpeed
            //
            this.editorRowTsEthernetSpeed.Name = "editorRowTsEthernetSpeed";
            this.editorRowTsEthernetSpeed.Properties.Caption = "NetSpeed";
            this.editorRowTsEthernetSpeed.Properties.FieldName = "NetSpeed";
            this.editorRowTsEthernetSpeed.Properties.RowEdit = this.repositoryItemLookUpEditNetSpeed;
            //
            // editorRowTsEthernetAllow
            //
            this.editorRowTsEthernetAllow.Name = "editorRowTsEthernetAllow";
            this.editorRowTsEthernetAllow.Properties.Caption = "Разрешить Ehernet";
            this.editorRowTsEthernetAllow.Properties.FieldName = "EnableEthernet";
            this.editorRowTsEthernetAllow.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // rowMonitoring
            //
            this.rowMonitoring.Height = 17;
            this.rowMonitoring.IsChildRowsLoaded = true;
            this.rowMonitoring.Name = "rowMonitoring";
            this.rowMonitoring.Properties.Caption = "IsMonitoringEnabled";
            this.rowMonitoring.Properties.FieldName = "IsMonitoringEnabled";
            this.rowMonitoring.Properties.RowEdit = this.repositoryItemCheckEditTurnOffMonitoring;
            //
            // categoryRs232Rs485
            //
            this.categoryRs232Rs485.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsRs232Rs485Speed,
                this.editorRowTsRs232Rs485DeviceAddress,
                this.editorRowTsRs232Allow,
                this.editorRowTsRs485Allow
            });
            this.categoryRs232Rs485.Name = "categoryRs232Rs485";
            this.categoryRs232Rs485.Properties.Caption = "RS232/RS485";
            //
            // editorRowTsRs232Rs485Speed
            //
            this.editorRowTsRs232Rs485Speed.Name = "editorRowTsRs232Rs485Speed";
            this.editorRowTsRs232Rs485Speed.Properties.Caption = "BaudRateDev";
            this.editorRowTsRs232Rs485Speed.Properties.FieldName = "BaudRate";
            this.editorRowTsRs232Rs485Speed.Properties.RowEdit = this.repositoryItemLookUpEditBaudRatesDB;
            //
            // editorRowTsRs232Rs485DeviceAddress
            //
            this.editorRowTsRs232Rs485DeviceAddress.Name = "editorRowTsRs232Rs485DeviceAddress";
            this.editorRowTsRs232Rs485DeviceAddress.Properties.Caption = "DevIDDevUI";
            this.editorRowTsRs232Rs485DeviceAddress.Properties.FieldName = "DeviceId";
            this.editorRowTsRs232Rs485DeviceAddress.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsRs232Allow
            //
            this.editorRowTsRs232Allow.Name = "editorRowTsRs232Allow";
            this.editorRowTsRs232Allow.Properties.Caption = "Разрешить RS232";
            this.editorRowTsRs232Allow.Properties.FieldName = "EnableRs232";
            this.editorRowTsRs232Allow.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowTsRs485Allow
            //
            this.editorRowTsRs485Allow.Name = "editorRowTsRs485Allow";
            this.editorRowTsRs485Allow.Properties.Caption = "Разрешить RS485";
            this.editorRowTsRs485Allow.Properties.FieldName = "EnableRs485";
            this.editorRowTsRs485Allow.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // categoryWiegandInput
            //
            this.categoryWiegandInput.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsWiegandEnterFormatType,
                this.editorRowTsWiegandEnterFormat,
                this.editorRowTsWiegandEnterBitsCount,
                this.editorRowTsWiegandEnterImpulsDuration,
                this.editorRowTsWiegandEnterImpulsInterval,
                this.editorRowTsWiegandEnterDataType
            });
            this.categoryWiegandInput.Height = 15;
            this.categoryWiegandInput.Name = "categoryWiegandInput";
            this.categoryWiegandInput.Properties.Caption = "WiegandInput";
            //
            // editorRowTsWiegandEnterFormatType
            //
            this.editorRowTsWiegandEnterFormatType.IsChildRowsLoaded = true;
            this.editorRowTsWiegandEnterFormatType.Name = "editorRowTsWiegandEnterFormatType";
            this.editorRowTsWiegandEnterFormatType.Properties.Caption = "WIrFormatType";
            this.editorRowTsWiegandEnterFormatType.Properties.FieldName = "WIFormatType";
            this.editorRowTsWiegandEnterFormatType.Properties.RowEdit = this.repositoryItemLookUpEditWIFormatType;
            //
            // editorRowTsWiegandEnterFormat
            //
            this.editorRowTsWiegandEnterFormat.Name = "editorRowTsWiegandEnterFormat";
            this.editorRowTsWiegandEnterFormat.Properties.Caption = "WIFormat";
            this.editorRowTsWiegandEnterFormat.Properties.FieldName = "WIFormat";
            this.editorRowTsWiegandEnterFormat.Properties.RowEdit = this.repositoryItemTextEditWIFormat;
            //
            // editorRowTsWiegandEnterBitsCount
            //
            this.editorRowTsWiegandEnterBitsCount.Name = "editorRowTsWiegandEnterBitsCount";
            this.editorRowTsWiegandEnterBitsCount.Properties.Caption = "WIBitsCount";
            this.editorRowTsWiegandEnterBitsCount.Properties.FieldName = "WIBitsCount";
            this.editorRowTsWiegandEnterBitsCount.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandEnterImpulsDuration
            //
            this.editorRowTsWiegandEnterImpulsDuration.Name = "editorRowTsWiegandEnterImpulsDuration";
            this.editorRowTsWiegandEnterImpulsDuration.Properties.Caption = "WIPulseWidth";
            this.editorRowTsWiegandEnterImpulsDuration.Properties.FieldName = "WIPulseWidth";
            this.editorRowTsWiegandEnterImpulsDuration.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandEnterImpulsInterval
            //
            this.editorRowTsWiegandEnterImpulsInterval.Name = "editorRowTsWiegandEnterImpulsInterval";
            this.editorRowTsWiegandEnterImpulsInterval.Properties.Caption = "WIPulseInterval";
            this.editorRowTsWiegandEnterImpulsInterval.Properties.FieldName = "WIPulseInterval";
            this.editorRowTsWiegandEnterImpulsInterval.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandEnterDataType
            //
            this.editorRowTsWiegandEnterDataType.Name = "editorRowTsWiegandEnterDataType";
            this.editorRowTsWiegandEnterDataType.Properties.Caption = "WiegandEnterDataType";
            this.editorRowTsWiegandEnterDataType.Properties.FieldName = "WIType";
            this.editorRowTsWiegandEnterDataType.Properties.RowEdit = this.repositoryItemLookUpEditWiegandDataType;
            //
            // categoryWiegandOutput
            //
            this.categoryWiegandOutput.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsWiegandExitFormat,
                this.editorRowTsWiegandExitErrorCodeChecker,
                this.editorRowTsWiegandExitErrorCode,
                this.editorRowTsWiegandExitObjectCodeChecker,
                this.editorRowTsWiegandExitObjectCode,
                this.editorRowTsWiegandExitImpulsDuration,
                this.editorRowTsWiegandExitImpulsInterval,
                this.editorRowTsWiegandExitDataType
            });
            this.categoryWiegandOutput.Name = "categoryWiegandOutput";
            this.categoryWiegandOutput.Properties.Caption = "WiegandOutput";
            //
            // editorRowTsWiegandExitFormat
            //
            this.editorRowTsWiegandExitFormat.Name = "editorRowTsWiegandExitFormat";
            this.editorRowTsWiegandExitFormat.Properties.Caption = "WOFormat";
            this.editorRowTsWiegandExitFormat.Properties.FieldName = "WOFormat";
            this.editorRowTsWiegandExitFormat.Properties.RowEdit = this.repositoryItemLookUpEditWiegandOutputFormat;
            //
            // editorRowTsWiegandExitErrorCodeChecker
            //
            this.editorRowTsWiegandExitErrorCodeChecker.Name = "editorRowTsWiegandExitErrorCodeChecker";
            this.editorRowTsWiegandExitErrorCodeChecker.Properties.Caption = "CheckWOFailedIDUI";
            this.editorRowTsWiegandExitErrorCodeChecker.Properties.FieldName = "IsWOFailedID";
            this.editorRowTsWiegandExitErrorCodeChecker.Properties.RowEdit = this.repositoryItemCheckEditCheckWOFailedIDUI;
            //
            // editorRowTsWiegandExitErrorCode
            //
            this.editorRowTsWiegandExitErrorCode.Name = "editorRowTsWiegandExitErrorCode";
            this.editorRowTsWiegandExitErrorCode.Properties.Caption = "WOFailedID";
            this.editorRowTsWiegandExitErrorCode.Properties.FieldName = "WOFailedID";
            this.editorRowTsWiegandExitErrorCode.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandExitObjectCodeChecker
            //
            this.editorRowTsWiegandExitObjectCodeChecker.Name = "editorRowTsWiegandExitObjectCodeChecker";
            this.editorRowTsWiegandExitObjectCodeChecker.Properties.Caption = "CheckWOSiteCodeUI";
            this.editorRowTsWiegandExitObjectCodeChecker.Properties.FieldName = "IsWOSiteCode";
            this.editorRowTsWiegandExitObjectCodeChecker.Properties.RowEdit = this.repositoryItemCheckEditSiteCodeUI;
            //
            // editorRowTsWiegandExitObjectCode
            //
            this.editorRowTsWiegandExitObjectCode.Name = "editorRowTsWiegandExitObjectCode";
            this.editorRowTsWiegandExitObjectCode.Properties.Caption = "WOSiteCode";
            this.editorRowTsWiegandExitObjectCode.Properties.FieldName = "WOSiteCode";
            this.editorRowTsWiegandExitObjectCode.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandExitImpulsDuration
            //
            this.editorRowTsWiegandExitImpulsDuration.Name = "editorRowTsWiegandExitImpulsDuration";
            this.editorRowTsWiegandExitImpulsDuration.Properties.Caption = "WOPulseWidth";
            this.editorRowTsWiegandExitImpulsDuration.Properties.FieldName = "WOPulseWidth";
            this.editorRowTsWiegandExitImpulsDuration.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandExitImpulsInterval
            //
            this.editorRowTsWiegandExitImpulsInterval.Height = 17;
            this.editorRowTsWiegandExitImpulsInterval.Name = "editorRowTsWiegandExitImpulsInterval";
            this.editorRowTsWiegandExitImpulsInterval.Properties.Caption = "WOPulseInterval";
            this.editorRowTsWiegandExitImpulsInterval.Properties.FieldName = "WOPulseInterval";
            this.editorRowTsWiegandExitImpulsInterval.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsWiegandExitDataType
            //
            this.editorRowTsWiegandExitDataType.Name = "editorRowTsWiegandExitDataType";
            this.editorRowTsWiegandExitDataType.Properties.Caption = "WiegandExitDataType";
            this.editorRowTsWiegandExitDataType.Properties.FieldName = "WOType";
            this.editorRowTsWiegandExitDataType.Properties.RowEdit = this.repositoryItemLookUpEditWiegandDataType;
            //
            // categoryRecognition
            //
            this.categoryRecognition.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsRecognition1N,
                this.editorRowTsRecognition11,
                this.editorRowTsRecognition11Only,
                this.editorRowTsRecognitionCardOnly,
                this.editorRowAlgoVersion,
                this.editorRowTsFaceRecognition1N,
                this.editorRowTsFaceRecognition11
            });
            this.categoryRecognition.Name = "categoryRecognition";
            this.categoryRecognition.Properties.Caption = "Biometric";
            //
            // editorRowTsRecognition1N
            //
            this.editorRowTsRecognition1N.Name = "editorRowTsRecognition1N";
            this.editorRowTsRecognition1N.Properties.Caption = "BioThresholdOneToN";
            this.editorRowTsRecognition1N.Properties.FieldName = "BioThresholdOneToN";
            this.editorRowTsRecognition1N.Properties.RowEdit = this.repositoryItemLookUpEditThreshold;
            //
            // editorRowTsRecognition11
            //
            this.editorRowTsRecognition11.Name = "editorRowTsRecognition11";
            this.editorRowTsRecognition11.Properties.Caption = "BioThresholdOneToOne";
            this.editorRowTsRecognition11.Properties.FieldName = "BioThresholdOneToOne";
            this.editorRowTsRecognition11.Properties.RowEdit = this.repositoryItemLookUpEditThreshold;
            //
            // editorRowTsRecognition11Only
            //
            this.editorRowTsRecognition11Only.Name = "editorRowTsRecognition11Only";
            this.editorRowTsRecognition11Only.Properties.Caption = "BioOneToOneVerifyOnly";
            this.editorRowTsRecognition11Only.Properties.FieldName = "BioOneToOneVerifyOnly";
            this.editorRowTsRecognition11Only.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowTsRecognitionCardOnly
            //
            this.editorRowTsRecognitionCardOnly.Name = "editorRowTsRecognitionCardOnly";
            this.editorRowTsRecognitionCardOnly.Properties.Caption = "BioIDCardVerifyOnly";
            this.editorRowTsRecognitionCardOnly.Properties.FieldName = "BioIDCardVerifyOnly";
            this.editorRowTsRecognitionCardOnly.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowAlgoVersion
            //
            this.editorRowAlgoVersion.Name = "editorRowAlgoVersion";
            this.editorRowAlgoVersion.Properties.Caption = "AlgoVersion";
            this.editorRowAlgoVersion.Properties.FieldName = "AlgoVersion";
            this.editorRowAlgoVersion.Properties.RowEdit = this.repositoryItemLookUpEditAlgoVersion;
            //
            // editorRowTsFaceRecognition1N
            //
            this.editorRowTsFaceRecognition1N.Name = "editorRowTsFaceRecognition1N";
            this.editorRowTsFaceRecognition1N.Properties.Caption = "FaceBioThresholdOneToN";
            this.editorRowTsFaceRecognition1N.Properties.FieldName = "FaceBioThresholdOneToN";
            this.editorRowTsFaceRecognition1N.Properties.RowEdit = this.repositoryItemLookUpEditThreshold;
            //
            // editorRowTsFaceRecognition11
            //
            this.editorRowTsFaceRecognition11.Name = "editorRowTsFaceRecognition11";
            this.editorRowTsFaceRecognition11.Properties.Caption = "FaceBioThresholdOneToOne";
            this.editorRowTsFaceRecognition11.Properties.FieldName = "FaceBioThresholdOneToOne";
            this.editorRowTsFaceRecognition11.Properties.RowEdit = this.repositoryItemLookUpEditThreshold;
            //
            // categoryEffecting
            //
            this.categoryEffecting.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsEffectingDateFormat,
                this.editorRowTsEffectingVoiceMessages,
                this.editorRowTsEffectingVolume,
                this.editorRowTsEffectingButtonsSound,
                this.editorRowTsEffectingPhotoOutput,
                this.editorRowTsEffectingNameOutput
            });
            this.categoryEffecting.Name = "categoryEffecting";
            //
            // editorRowTsEffectingDateFormat
            //
            this.editorRowTsEffectingDateFormat.Name = "editorRowTsEffectingDateFormat";
            this.editorRowTsEffectingDateFormat.Properties.Caption = "DateFormat";
            this.editorRowTsEffectingDateFormat.Properties.FieldName = "DateFormat";
            this.editorRowTsEffectingDateFormat.Properties.RowEdit = this.repositoryItemLookUpEditDateFormat;
            //
            // editorRowTsEffectingVoiceMessages
            //
            this.editorRowTsEffectingVoiceMessages.Name = "editorRowTsEffectingVoiceMessages";
            this.editorRowTsEffectingVoiceMessages.Properties.Caption = "Voice";
            this.editorRowTsEffectingVoiceMessages.Properties.FieldName = "Voice";
            this.editorRowTsEffectingVoiceMessages.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowTsEffectingVolume
            //
            this.editorRowTsEffectingVolume.Name = "editorRowTsEffectingVolume";
            this.editorRowTsEffectingVolume.Properties.Caption = "OtherSettingsVolume";
            this.editorRowTsEffectingVolume.Properties.FieldName = "Volume";
            this.editorRowTsEffectingVolume.Properties.RowEdit = this.repositoryItemTrackBarVolume;
            //
            // editorRowTsEffectingButtonsSound
            //
            this.editorRowTsEffectingButtonsSound.Name = "editorRowTsEffectingButtonsSound";
            this.editorRowTsEffectingButtonsSound.Properties.Caption = "TsEffectingButtonsSound";
            this.editorRowTsEffectingButtonsSound.Properties.FieldName = "ButtonsSound";
            this.editorRowTsEffectingButtonsSound.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowTsEffectingPhotoOutput
            //
            this.editorRowTsEffectingPhotoOutput.Name = "editorRowTsEffectingPhotoOutput";
            this.editorRowTsEffectingPhotoOutput.Properties.Caption = "EffectingPhotoOutput";
            this.editorRowTsEffectingPhotoOutput.Properties.FieldName = "VivodPhoto";
            this.editorRowTsEffectingPhotoOutput.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // editorRowTsEffectingNameOutput
            //
            this.editorRowTsEffectingNameOutput.Name = "editorRowTsEffectingNameOutput";
            this.editorRowTsEffectingNameOutput.Properties.Caption = "EffectingNameOutput";
            this.editorRowTsEffectingNameOutput.Properties.FieldName = "UseNameOutput";
            this.editorRowTsEffectingNameOutput.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // categoryAnotherSettings
            //
            this.categoryAnotherSettings.ChildRows.AddRange(new BaseRow[]
            {
                this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd,
                this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd,
                this.editorRowTsOtherSettingsMenuExitTimeout,
                this.editorRowTsOtherSettingsPhotoCapture,
                this.editorRowTsOtherSettingsPhotoRotateAngle,
                this.editorRowTsOtherSettingsAutomaticRecognition
            });
            this.categoryAnotherSettings.Name = "categoryAnotherSettings";
            this.categoryAnotherSettings.Properties.Caption = "Other";
            //
            // editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd
            //
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd.Height = 18;
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd.Name = "editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd";
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd.Properties.Caption = "PowerSleepModeOption";
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd.Properties.FieldName = "PowerSleepModeOption";
            this.editorRowTsOtherSettingsSposobnostPerehodaVRegimBezd.Properties.RowEdit = this.repositoryItemLookUpEditSleepModeOption;
            //
            // editorRowTsOtherSettingsVremyaPerehodaVRegimBezd
            //
            this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd.Name = "editorRowTsOtherSettingsVremyaPerehodaVRegimBezd";
            this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd.Properties.Caption = "PowerSleepTimeout";
            this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd.Properties.FieldName = "PowerSleepTimeout";
            this.editorRowTsOtherSettingsVremyaPerehodaVRegimBezd.Properties.RowEdit = this.repositoryItemSpinEditDecimal;
            //
            // editorRowTsOtherSettingsMenuExitTimeout
            //
            this.editorRowTsOtherSettingsMenuExitTimeout.Name = "editorRowTsOtherSettingsMenuExitTimeout";
            this.editorRowTsOtherSettingsMenuExitTimeout.Properties.Caption = "OtherSettingsMenuExitTimeout";
            this.editorRowTsOtherSettingsMenuExitTimeout.Properties.FieldName = "MenuExitTimeout";
            //
            // editorRowTsOtherSettingsPhotoCapture
            //
            this.editorRowTsOtherSettingsPhotoCapture.Name = "editorRowTsOtherSettingsPhotoCapture";
            this.editorRowTsOtherSettingsPhotoCapture.Properties.Caption = "OtherSettingsPhotoCapture";
            this.editorRowTsOtherSettingsPhotoCapture.Properties.FieldName = "CaptureModeOption";
            this.editorRowTsOtherSettingsPhotoCapture.Properties.RowEdit = this.repositoryItemLookUpEditCaptureModeOption;
            //
            // editorRowTsOtherSettingsPhotoRotateAngle
            //
            this.editorRowTsOtherSettingsPhotoRotateAngle.Height = 17;
            this.editorRowTsOtherSettingsPhotoRotateAngle.Name = "editorRowTsOtherSettingsPhotoRotateAngle";
            this.editorRowTsOtherSettingsPhotoRotateAngle.Properties.Caption = "TsOtherSettingsPhotoRotateAngle";
            this.editorRowTsOtherSettingsPhotoRotateAngle.Properties.FieldName = "PhotoRotateAngle";
            this.editorRowTsOtherSettingsPhotoRotateAngle.Properties.RowEdit = this.repositoryItemSpinEdit1;
            //
            // editorRowTsOtherSettingsAutomaticRecognition
            //
            this.editorRowTsOtherSettingsAutomaticRecognition.Name = "editorRowTsOtherSettingsAutomaticRecognition";
            this.editorRowTsOtherSettingsAutomaticRecognition.Properties.Caption = "AutomaticRecognition";
            this.editorRowTsOtherSettingsAutomaticRecognition.Properties.FieldName = "AutomaticRecognition";
            this.editorRowTsOtherSettingsAutomaticRecognition.Properties.RowEdit = this.repositoryItemCheckEditVoice;
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1 });
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(524, 613);
            this.layoutControlGroup1.TextVisible = false;
            //
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.propertyGridControlProps;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(524, 613);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            //
            // AccessControlPanelControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.layoutControl1);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.Name = "AccessControlPanelControl";
            this.Size = new Size(524, 613);
            ((ISupportInitialize)this.repositoryItemSpinEditDecimal).EndInit();
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.propertyGridControlProps).EndInit();
            ((ISupportInitialize)this.repositoryItemTextEditNetmask).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditDateFormat).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditNetSpeed).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditSleepModeOption).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditThreshold).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWiegandOutputFormat).EndInit();
            ((ISupportInitialize)this.repositoryItemCheckEditVoice).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditBaudRatesDB).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWiegandDataType).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditAlgoVersion).EndInit();
            ((ISupportInitialize)this.repositoryItemTrackBarVolume).EndInit();
            ((ISupportInitialize)this.repositoryItemCheckEditCheckWOFailedIDUI).EndInit();
            ((ISupportInitialize)this.repositoryItemCheckEditSiteCodeUI).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditCaptureModeOption).EndInit();
            ((ISupportInitialize)this.repositoryItemSpinEdit1).EndInit();
            ((ISupportInitialize)this.repositoryItemCheckEditTurnOffMonitoring).EndInit();
            ((ISupportInitialize)this.repositoryItemLookUpEditWIFormatType).EndInit();
            ((ISupportInitialize)this.repositoryItemTextEditWIFormat).EndInit();
            ((ISupportInitialize)this.repositoryItemDateEditTime.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)this.repositoryItemDateEditTime).EndInit();
            ((ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
