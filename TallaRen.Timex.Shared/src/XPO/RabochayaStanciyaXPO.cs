/*
 * Persistent XPO workstation record derived from SourceXPO. It holds server, license and client
 * endpoint addresses and ports, per-station settings objects and aggregated child collections.
 * Every value setter here that actually changes a value raises a private dirty flag, as do
 * base-reported property changes and deletion; a Services add or remove is reported through
 * OnChanged. SetChangingTimeIfNeed later turns that flag into a TimeForUpdate stamp and clears it.
 * The flag ignores writes while loading or saving, so materialising or committing the object does
 * not mark it changed. Connection strings are built on demand from the stored address/port pairs
 * and are never persisted.
 */
using System;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO.Monitoring;
using TallaRen.Timex.Shared.XPO.PhotoEditor;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices.Sagem;

namespace TallaRen.Timex.Shared.XPO
{
    [SDKClass(FriendlyName = @"Workstation", FriendlyNameInPlural = @"Workstations", Property = PropertyGenerator.GetAllProperty)]
    [Notification(typeof(BaseNotificationProvider))]
    [Log(true)]
    [DXDisplayName(typeof(RabochayaStanciyaXPO), "Timex", "RabStanciya")]
    public sealed class RabochayaStanciyaXPO : SourceXPO, IUpdatable
    {
        private const string FriendlyNameInPlural = "Workstations";
        private string _clientAddress;
        private int _clientPort;
        private string _computerName;
        private string _licenseServiceAddress;
        private int _licenseServicePort;
        /// <summary>
        /// These settings references are created for each new station in AfterConstruction; loaded
        /// stations get them from storage.
        /// </summary>
        private PhotoEditorSettingsXPO _photoEditorSettings;
        private PhotoVerificationXPO _photoVerification;
        private PrinterSettingsXPO _printerSettings;
        private SagemSettingsXPO _sagemSettings;
        private string _serverServiceAddress;
        private int _serverServicePort;
        private ServiceXPO _service;
        private string _timexVersion;
        /// <summary>
        /// Dirty flag read by SetChangingTimeIfNeed. It is written directly, bypassing the Updated
        /// guard, in AfterConstruction and when the stamp is taken.
        /// </summary>
        private bool _updated;
        /// <summary>
        /// Holder for the delayed TimeForUpdate member, which XPO reads on first access rather than
        /// with the rest of the row.
        /// </summary>
        private readonly XPDelayedProperty _timeForUpdate = new XPDelayedProperty();


        public RabochayaStanciyaXPO(Session session)
            : base(session)
        {
        }

        public PrinterSettingsXPO PrinterSettings
        {
            get { return _printerSettings; }
            set
            {
                // Reference comparison: assigning the same settings object again returns before
                // SetPropertyValue, so neither a change notification nor the dirty flag is raised.
                if (_printerSettings == value)
                {
                    return;
                }

                SetPropertyValue("PrinterSettings", ref _printerSettings, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Aggregated, so monitoring windows belong to this station and are saved and deleted
        /// together with it.
        /// </summary>
        [Association("Windows-Station"), Aggregated]
        public XPCollection<MonitoringWindowXPO> MonitoringWindows
        {
            get { return GetCollection<MonitoringWindowXPO>("MonitoringWindows"); }
        }

        [SDKProperty]
        [DXDisplayName(typeof(RabochayaStanciyaXPO), "Timex", "ComputerName")]
        public string ComputerName
        {
            get
            {
                return _computerName;
            }
            set
            {
                // String == compares contents, so writing "PC-01" over "PC-01", or null over null,
                // returns here and leaves Updated untouched.
                if (_computerName == value)
                {
                    return;
                }

                SetPropertyValue("ComputerName", ref _computerName, value);
                Updated = true;
            }
        }

        /// <summary>
        /// ExplicitLoading has XPO fetch the referenced settings together with the station instead
        /// of by a separate query on first access.
        /// </summary>
        [ExplicitLoading]
        public PhotoEditorSettingsXPO PhotoEditorSettings
        {
            get { return _photoEditorSettings; }
            set
            {
                if (_photoEditorSettings == value)
                {
                    return;
                }

                SetPropertyValue("PhotoEditorSettings", ref _photoEditorSettings, value);
                Updated = true;
            }
        }

        [ExplicitLoading]
        public SagemSettingsXPO SagemSettings
        {
            get { return _sagemSettings; }
            set
            {
                if (_sagemSettings == value)
                {
                    return;
                }

                SetPropertyValue("SagemSettings", ref _sagemSettings, value);
                Updated = true;
            }
        }

        public int ServerServicePort
        {
            get { return _serverServicePort; }
            set
            {
                if (_serverServicePort == value)
                {
                    return;
                }

                SetPropertyValue("ServerServicePort", ref _serverServicePort, value);
                Updated = true;
            }
        }

        public string ServerServiceAddress
        {
            get
            {
                return _serverServiceAddress;
            }
            set
            {
                if (_serverServiceAddress == value)
                {
                    return;
                }

                SetPropertyValue("ServerServiceAddress", ref _serverServiceAddress, value);
                Updated = true;
            }
        }

        [DXDisplayName(typeof(RabochayaStanciyaXPO), "Timex", "Version")]
        public string TimexVersion
        {
            get
            {
                return _timexVersion;
            }
            set
            {
                if (_timexVersion == value)
                {
                    return;
                }

                SetPropertyValue("TimexVersion", ref _timexVersion, value);
                Updated = true;
            }
        }

        public int ClientPort
        {
            get
            {
                return _clientPort;
            }
            set
            {
                if (_clientPort == value)
                {
                    return;
                }

                SetPropertyValue("ClientPort", ref _clientPort, value);
                Updated = true;
            }
        }

        public string ClientAddress
        {
            get
            {
                return _clientAddress;
            }
            set
            {
                if (_clientAddress == value)
                {
                    return;
                }

                SetPropertyValue("ClientAddress", ref _clientAddress, value);
                Updated = true;
            }
        }

        [NonPersistent]
        public string ServerServiceConnectionString
        {
            get
            {
                // Computed on every read from the current address and port fields; NonPersistent
                // keeps it out of the table, and the path suffix selects the server endpoint.
                return SharedStatic.WcfConnectionString(_serverServiceAddress, _serverServicePort, "Timex/TimexServerService/");
            }
        }

        [NonPersistent]
        public string TimexClientConnectionString
        {
            get
            {
                // Uses the client address/port pair through GetClientConnectionString with the
                // fixed Client1 path.
                return GetClientConnectionString("Timex/Common/Client1/");
            }
        }

        [DXDisplayName(typeof(RabochayaStanciyaXPO), "Timex", "PhotoVerification")]
        [ExplicitLoading]
        public PhotoVerificationXPO PhotoVerification
        {
            get { return _photoVerification; }
            set
            {
                if (_photoVerification == value)
                {
                    return;
                }

                SetPropertyValue("PhotoVerification", ref _photoVerification, value);
                Updated = true;
            }
        }

        [Association("RabochayaStanciya-PhotoVerificationWindowsProps"), Aggregated]
        public XPCollection<PhotoVerificationWindowPropsXPO> PhotoVerificationWindowsProps
        {
            get { return GetCollection<PhotoVerificationWindowPropsXPO>("PhotoVerificationWindowsProps"); }
        }

        [DXDisplayName(typeof(RabochayaStanciyaXPO), "Timex", "Service")]
        [ExplicitLoading]
        [Aggregated]
        [Obsolete]
        public ServiceXPO Service
        {
            get
            {
                return _service;
            }
            set
            {
                if (_service == value)
                {
                    return;
                }

                SetPropertyValue("Service", ref _service, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Current link to device services, paired with ServiceXPO.Workstation; its add and remove
        /// events are hooked in SubscribeToChanges.
        /// </summary>
        [Association("Workstation-DeviceServices"), Aggregated]
        public XPCollection<ServiceXPO> Services
        {
            get { return GetCollection<ServiceXPO>("Services"); }
        }

        /// <summary>
        /// Delayed in group "Update" with modified-only saving: the timestamp loads lazily and is
        /// written back only after it has been assigned.
        /// </summary>
        [Delayed("_timeForUpdate", "Update", true)]
        public DateTime TimeForUpdate
        {
            // Unboxes the delayed value; AfterConstruction assigns it for new stations so the cast
            // has a DateTime to unbox.
            get
            { return (DateTime)this._timeForUpdate.Value; }
            set
            { this._timeForUpdate.Value = value; }
        }

        /// <summary>
        /// Dirty-flag wrapper. Writes are dropped while XPO is loading or saving, so assignments
        /// made during those phases never mark the station as changed.
        /// </summary>
        [NonPersistent]
        private bool Updated
        {
            get
            {
                return _updated;
            }
            set
            {
                if (IsSaving || IsLoading)
                {
                    return;
                }
                _updated = value;
            }
        }

        [NonPersistent]
        public string ServerServiceExecutePluginActionConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(_serverServiceAddress, _serverServicePort, "Timex/ServerServiceExecutePluginActionService/");
            }
        }

        [NonPersistent]
        public string ProxyServiceConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(_serverServiceAddress, _serverServicePort, "Timex/Proxy/");
            }
        }

        [NonPersistent]
        public string LicenseServiceConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(_licenseServiceAddress, _licenseServicePort, "Timex/LicenseService/");
            }
        }

        public int LicenseServicePort
        {
            get { return _licenseServicePort; }
            set
            {
                if (_licenseServicePort == value)
                {
                    return;
                }

                SetPropertyValue("LicenseServicePort", ref _licenseServicePort, value);
                Updated = true;
            }
        }

        public string LicenseServiceAddress
        {
            get
            {
                return _licenseServiceAddress;
            }
            set
            {
                if (_licenseServiceAddress == value)
                {
                    return;
                }

                SetPropertyValue("LicenseServiceAddress", ref _licenseServiceAddress, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Turns a pending change into a timestamp. After ClientPort goes from 8080 to 8081, a call
        /// with t stores t in TimeForUpdate and clears the flag. A second call with t2 then leaves
        /// TimeForUpdate at t until another change occurs.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated)
            {
                return;
            }

            TimeForUpdate = changingTime;
            // Cleared through the field rather than the Updated property, so the reset also
            // happens while IsSaving or IsLoading is true.
            _updated = false;
        }

        protected override void AfterChangeProperty(string propertyName)
        {
            // Runs for whatever property the base class reports as changed, so members without
            // their own Updated line also mark the station dirty.
            Updated = true;
        }

        public string GetClientConnectionString(string addition)
        {
            return SharedStatic.WcfConnectionString(ClientAddress, ClientPort, addition);
        }

        protected override XPCollection<T> CreateCollection<T>(XPMemberInfo property)
        {
            // Each association collection created for this station is passed, with its member
            // metadata, through SetDeleteObjectOnRemoveIfNeeded before being returned.
            return base.CreateCollection<T>(property).SetDeleteObjectOnRemoveIfNeeded(property);
        }

        public override void AfterConstruction()
        {
            // XPO runs AfterConstruction only for newly created objects; loaded stations go
            // through OnLoaded instead.
            base.AfterConstruction();
            TimeForUpdate = default(DateTime);

            // Each settings object is created in the station's own session, so it is committed
            // together with the station.
            PhotoEditorSettings = new PhotoEditorSettingsXPO(Session);
            PrinterSettings = new PrinterSettingsXPO(Session);
            SagemSettings = new SagemSettingsXPO(Session);
            // Set directly so a new station starts dirty regardless of the Updated guard; its
            // first SetChangingTimeIfNeed call stamps it.
            _updated = true;

            // Both the creation path and the loading path subscribe, so new and loaded stations
            // alike report Services changes.
            SubscribeToChanges();
        }

        protected override void OnLoaded()
        {
            SubscribeToChanges();
            base.OnLoaded();
        }

        private void SubscribeToChanges()
        {
            // Removing before adding keeps at most one handler attached if this runs more than
            // once on the same collection.
            Services.CollectionChanged -= ServicesOnCollectionChanged;
            Services.CollectionChanged += ServicesOnCollectionChanged;
        }

        private void ServicesOnCollectionChanged(object sender, XPCollectionChangedEventArgs e)
        {
            // Only completed adds and removes count; every other change kind is ignored.
            if (e.CollectionChangedType.IsAny(XPCollectionChangedType.AfterAdd, XPCollectionChangedType.AfterRemove))
            {
                // Raises a change for the Services member, so a device service joining or leaving
                // is reported like an edit of the station.
                OnChanged("Services");
            }
        }

        protected override void OnDeleting()
        {
            // Deletion also counts as a change, so the next SetChangingTimeIfNeed call stamps a
            // deleted station, unless loading or saving is in progress.
            Updated = true;
        }
    }
}
