/*
 * Shows and edits one access point's settings in a DevExpress property grid bound to a single
 * AccessPointProperties instance, and exchanges those settings with the host as JSON. The
 * constructor builds the grid, binds the time-zone and sensor-type lookups, then hides rows
 * according to the device info. Grid edits raise PropertyChanged, which is passed on as a
 * settings-changed event, except while SetSettings is loading values. GetLockedObjects reports the
 * time zones currently selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    internal sealed partial class AccessPointSettingsControl : SettingsControl
    {
        private readonly IDeviceInfo deviceInfo;
        private readonly SdkRepository<LogicalTimeZone> repoTimeZones;


        /// <summary>
        /// The one object the grid edits; SetSettings fills it in place, so the grid's
        /// SelectedObject never has to be reassigned.
        /// </summary>
        private readonly AccessPointProperties settings = new AccessPointProperties();


        public AccessPointSettingsControl(IDeviceInfo deviceInfo, SdkRepository<LogicalTimeZone> repoTimeZones)
        {
            this.deviceInfo = deviceInfo;
            this.repoTimeZones = repoTimeZones;
            InitializeComponent();

            SetupUI();
            SetDataSource();
            SetRowsVisibility();

            // Both subscriptions are removed again in Dispose.
            Shared.CommonClasses.LocalCulture.Changed += SetupUI;
            settings.PropertyChanged += OnPropertyChanged;
        }

        private void SetRowsVisibility()
        {
            var devicePropertiesSetter = new DevicePropertiesSetter(propertyGridControl1);

            devicePropertiesSetter.SetRowsVisibility(deviceInfo, typeof(AccessPointProperties));
            devicePropertiesSetter.HideEmptyCategories();
        }

        private void SetDataSource()
        {
            propertyGridControl1.SelectedObject = settings;

            // Both time-zone editors share one collection; the designer sets their value member to
            // Oid and their display member to Name.
            repositoryItemLookUpEditTZwithDeleteBtn.DataSource = repositoryItemLookUpEditTimeZones.DataSource =
                repoTimeZones.Collection;
            repositoryItemLookUpEditSensorType.DataSource =
                Shared.CommonClasses.RepositoreFactory.EmumToNamedList<EPolarityType>();
        }

        #region IKKMSettingsControl

        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(settings);
        }

        public override void SetSettings(string settingsStr)
        {
            // Detaching first keeps the property sets made by PopulateObject from being reported
            // as user edits. PopulateObject only overwrites the members present in the JSON, so
            // the others keep their current values.
            settings.PropertyChanged -= OnPropertyChanged;

            JsonConvert.PopulateObject(settingsStr, settings);
            propertyGridControl1.Refresh();

            settings.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FireSettingsChangedEvent();
        }

        public override IEnumerable<LockData> GetLockedObjects()
        {
            // Each of the three time-zone settings that is set adds one entry, and the same zone
            // chosen twice appears twice. If none is set, the list is empty.
            var res = new List<LockData>();

            if (settings.UnblockByFirstCardTimeZone != null)
            {
                res.Add(new LockData(ELockDataType.LogicalTimeZone, settings.UnblockByFirstCardTimeZone));
            }

            if (settings.UnblockByTimeZone != null)
            {
                res.Add(new LockData(ELockDataType.LogicalTimeZone, settings.UnblockByTimeZone));
            }

            if (settings.WorkByTimeZone != null)
            {
                res.Add(new LockData(ELockDataType.LogicalTimeZone, settings.WorkByTimeZone));
            }

            return res;
        }

        #endregion IKKMSettingsControl

        private void SetupUI()
        {
            propertyGridControl1.SetupUI<AccessPointProperties>();
        }

        /// <summary>
        /// Raised for both the Combo and the Delete button of this editor, so the pressed button is
        /// passed on.
        /// </summary>
        private void repositoryItemLookUpEditTZwithDeleteBtn_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            (sender as LookUpEdit).NullifyBaseEditValue(e.Button);
        }
    }
}
