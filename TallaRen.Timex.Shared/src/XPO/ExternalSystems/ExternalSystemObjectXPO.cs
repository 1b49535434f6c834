/*
 * Persists one node of an external system's object tree. It links the node to a parent and
 * children, the owning plugin, an area, a status and supported operation types, and holds two
 * delayed settings texts whose comparison sets the synchronization status. Setters of most
 * properties raise a private Updated flag, which ignores writes while the object is loading or
 * saving. SetChangingTimeIfNeed turns that flag into a TimeForUpdate stamp and clears it, so
 * callers pass it the change time. After load or construction the node watches SupportedCommands
 * for added or removed commands, and prepares a lazily queried LastOperation that
 * UpdateLatestOperation can replace with a newer operation.
 */
using System;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    [SDKClass(FriendlyName = "TimexSystem", FriendlyNameInPlural = "Systems", Property = PropertyGenerator.None)]
    [CheckForSave]
    [Log(false)]
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"System")]
    public sealed class ExternalSystemObjectXPO : SourceXPO, IIdentifiable, IUpdatable
    {
        private OblastXPO area;
        private string elementId;
        private string id;
        /// <summary>
        /// Lazy, so the database query for the latest operation runs only on the first read of
        /// LastOperation. It stays null until OnLoaded or AfterConstruction calls
        /// InitLastOperation.
        /// </summary>
        private Lazy<OperationXPO> lastOperation;
        private ExternalSystemObjectXPO parent;
        private ExternalSystemPluginXPO plugin;
        private ExternalSystemObjectServiceSettings serviceSettings;
        private string settings;
        private ExternalSystemObjectStatusXPO status;
        private ESynchronizationStatus synchronizationStatus;
        private EType type;
        /// <summary>
        /// Read by SetChangingTimeIfNeed. AfterConstruction and SetChangingTimeIfNeed write the
        /// field directly, which bypasses the loading/saving guard of Updated.
        /// </summary>
        private bool updated;
        /// <summary>
        /// Delayed holders fetch their value from the database only when first read, as declared by
        /// the Delayed attributes below. Properties that share a group name (Settings, Update) are
        /// loaded together.
        /// </summary>
        private readonly XPDelayedProperty serviceSharedSettings = new XPDelayedProperty();
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private readonly XPDelayedProperty uiSharedSettings = new XPDelayedProperty();

        public ExternalSystemObjectXPO(Session session)
            : base(session)
        {
        }

        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [SDKProperty]
        [Delayed(@"uiSharedSettings", @"Settings", true)]
        [DbType(@"NTEXT")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"UISharedSettings")]
        public string UISharedSettings
        {
            get => (string) uiSharedSettings.Value;
            set
            {
                // The comparison keeps an unchanged value from marking the object updated. A real
                // change then recomputes SynchronizationStatus from both settings texts.
                if ((string) uiSharedSettings.Value == value)
                    return;
                uiSharedSettings.Value = value;
                Updated = true;
                UpdateSynchronizationStatus();
            }
        }

        [SDKProperty]
        [Delayed(@"serviceSharedSettings", @"Settings", true)]
        [DbType(@"NTEXT")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"ServiceSharedSettings")]
        public string ServiceSharedSettings
        {
            get => (string) serviceSharedSettings.Value;
            set
            {
                // Same flow as UISharedSettings. A real change may move the status between
                // NeedSynchronization and Synchronized.
                if ((string) serviceSharedSettings.Value == value)
                    return;
                serviceSharedSettings.Value = value;
                Updated = true;
                UpdateSynchronizationStatus();
            }
        }

        [SDKProperty(IsReadOnlyProperty = true)]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Children")]
        [Association(@"Parent-Children")]
        public XPCollection<ExternalSystemObjectXPO> Children => GetCollection<ExternalSystemObjectXPO>(@"Children");

        [SDKProperty]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Type")]
        public EType Type
        {
            get => type;
            set
            {
                if (type == value)
                    return;
                SetPropertyValue(@"Type", ref type, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"SynchronizationStatus")]
        public ESynchronizationStatus SynchronizationStatus
        {
            get => synchronizationStatus;
            set
            {
                if (synchronizationStatus == value)
                    return;
                SetPropertyValue(@"SynchronizationStatus", ref synchronizationStatus, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Status")]
        public ExternalSystemObjectStatusXPO Status
        {
            get => status;
            set
            {
                // Unlike Type or ElementId, this setter does not raise Updated itself.
                if (status == value)
                    return;
                SetPropertyValue(@"Status", ref status, value);
            }
        }

        [SDKProperty]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [Size(-1)]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"ElementId")]
        public string ElementId
        {
            get => elementId;
            set
            {
                if (elementId == value)
                    return;
                SetPropertyValue(@"ElementId", ref elementId, value);
                Updated = true;
            }
        }


        /// <summary>
        /// This is the other end of the Parent-Children association, so setting it also places this
        /// node in the new parent's Children.
        /// </summary>
        [Association(@"Parent-Children")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Parent")]
        public ExternalSystemObjectXPO Parent
        {
            get => parent;
            set
            {
                if (parent == value)
                    return;
                SetPropertyValue(@"Parent", ref parent, value);
                Updated = true;
            }
        }

        [SDKProperty(IsReadOnlyProperty = true, IsDelayed = true)]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"PluginOfSystem")]
        public ExternalSystemPluginXPO Plugin
        {
            get { return plugin; }
            set
            {
                // Plugin changes do not raise Updated here.
                if (plugin != value)
                    SetPropertyValue(@"Plugin", ref plugin, value);
            }
        }

        [Obsolete]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        [DbType(@"NTEXT")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Settings")]
        public string Settings
        {
            get => settings;
            set
            {
                if (settings == value)
                    return;
                SetPropertyValue(@"Settings", ref settings, value);
                Updated = true;
            }
        }

        /// <summary>
        /// Aggregated, so XPO treats the sub-access levels as owned by this object and deletes them
        /// with it.
        /// </summary>
        [Association(@"ExternalSystem-SubAccessLevels")]
        [Aggregated]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"PodurovniDostupa")]
        public XPCollection<SubAccessLevelXPO> SubAccessLevels
            => GetCollection<SubAccessLevelXPO>(@"SubAccessLevels");

        /// <summary>
        /// AfterConstruction gives every new object its own instance. The setter does not raise
        /// Updated.
        /// </summary>
        public ExternalSystemObjectServiceSettings ServiceSettings
        {
            get => serviceSettings;
            set => SetPropertyValue(@"ServiceSettings", ref serviceSettings, value);
        }

        [Association(@"OperationType-ExternalSupportedObject")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"SupportedCommands")]
        public XPCollection<OperationTypeXPO> SupportedCommands
            => GetCollection<OperationTypeXPO>(@"SupportedCommands");

        /// <summary>
        /// Name of the plugin's root object, or an empty string when the plugin, the root or the
        /// name is null.
        /// </summary>
        public override string ParentDeviceNameV => Plugin?.Root?.Name ?? string.Empty;


        [Association(@"Area-SystemObjects")]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Oblast")]
        public OblastXPO Area
        {
            get => area;
            set
            {
                // During load or save the incoming value is copied to LoadedAreaValue before the
                // equality check, so it is recorded even when it equals the current area. Outside
                // load or save, LoadedAreaValue is left as it is.
                if (IsLoading || IsSaving)
                    LoadedAreaValue = value;

                if (area == value)
                    return;
                SetPropertyValue(@"Area", ref area, value);
                Updated = true;
            }
        }

        [NonPersistent]
        public OblastXPO LoadedAreaValue { get; set; }

        [NonPersistent]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"Operation")]
        public OperationXPO LastOperation => lastOperation?.Value;

        [Delayed(@"timeForUpdate", @"Update", true)]
        public DateTime TimeForUpdate
        {
            get => (DateTime) timeForUpdate.Value;
            set => timeForUpdate.Value = value;
        }

        /// <summary>
        /// Writes are ignored while XPO is loading or saving, so values assigned while the object
        /// is materialized or persisted do not count as changes.
        /// </summary>
        [NonPersistent]
        private bool Updated
        {
            get => updated;
            set
            {
                if (IsSaving || IsLoading)
                    return;
                updated = value;
            }
        }

        [Size(-1)]
        [SDKProperty]
        [DXDisplayName(typeof(ExternalSystemObjectXPO), @"Timex", @"ID")]
        public string ID
        {
            get => id;
            set => SetPropertyValue(@"ID", ref id, value);
        }

        /// <summary>
        /// Stamps TimeForUpdate only when a change is pending, then clears the field directly, so
        /// the clear works even during a save. Example: after Type changes, a call with 10:00 sets
        /// TimeForUpdate to 10:00; a second call with 10:05 then changes nothing.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (!Updated)
                return;
            TimeForUpdate = changingTime;
            updated = false;
        }


        /// <summary>
        /// NotSynchronized and Error are kept as they are. Any other status becomes
        /// NeedSynchronization when the service and UI texts differ, and Synchronized when they
        /// match. Example: UI "a" and service "b" gives NeedSynchronization; setting service to "a"
        /// then gives Synchronized. Reading both properties loads the delayed Settings group.
        /// </summary>
        private void UpdateSynchronizationStatus()
        {
            SynchronizationStatus = SynchronizationStatus
                .IsAny(new[] {ESynchronizationStatus.NotSynchronized, ESynchronizationStatus.Error})
                ? SynchronizationStatus
                : ServiceSharedSettings != UISharedSettings
                    ? ESynchronizationStatus.NeedSynchronization
                    : ESynchronizationStatus.Synchronized;
        }

        /// <summary>
        /// Called after XPO loads the object; existing objects get their handler and lazy query
        /// here, because AfterConstruction runs only for new objects.
        /// </summary>
        protected override void OnLoaded()
        {
            SubscribeToChanges();
            InitLastOperation();
            base.OnLoaded();
        }

        private void SubscribeToChanges()
        {
            // Removing the handler first means repeated calls leave exactly one handler attached.
            SupportedCommands.CollectionChanged -= SupportedCommandsOnCollectionChanged;
            SupportedCommands.CollectionChanged += SupportedCommandsOnCollectionChanged;
        }

        private void SupportedCommandsOnCollectionChanged(object sender, XPCollectionChangedEventArgs args)
        {
            // Only completed adds and removes count; the other change notifications of the
            // collection are ignored. OnChanged marks the object modified in its session.
            if (args.CollectionChangedType != XPCollectionChangedType.AfterAdd &&
                args.CollectionChangedType != XPCollectionChangedType.AfterRemove)
                return;
            OnChanged();
            Updated = true;
        }

        /// <summary>
        /// Every property change reported through this hook marks a pending timestamp, subject to
        /// the loading/saving guard.
        /// </summary>
        protected override void AfterChangeProperty(string propertyName)
        {
            Updated = true;
        }

        /// <summary>
        /// Runs for newly created objects. It assigns a fresh GUID string as ID, its own service
        /// settings and the external-system source type, and sets the field directly so the first
        /// SetChangingTimeIfNeed stamps the creation time.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            TimeForUpdate = default(DateTime);
            ID = Guid.NewGuid().ToString();
            ServiceSettings = new ExternalSystemObjectServiceSettings(Session);
            SourceType = SourceTypeXPO.FindType(Session, SourceTypeXPO.eType.ExternalSystem);
            SubscribeToChanges();
            updated = true;
            InitLastOperation();
        }

        /// <summary>
        /// Flags the object so a deletion also gets a timestamp from SetChangingTimeIfNeed, and
        /// detaches the collection handler.
        /// </summary>
        protected override void OnDeleting()
        {
            Updated = true;
            SupportedCommands.CollectionChanged -= SupportedCommandsOnCollectionChanged;
            base.OnDeleting();
        }

        /// <summary>
        /// Keeps whichever operation has the later ChangingTime, and ties go to the new one.
        /// Reading lastOperation.Value forces the lazy query first if it has not run. Example: with
        /// a cached operation at 10:00, passing 09:59 keeps the cached one, while passing 10:00
        /// replaces it.
        /// </summary>
        public void UpdateLatestOperation(OperationXPO operation)
        {
            lastOperation = lastOperation.Value == null || operation.ChangingTime >= lastOperation.Value.ChangingTime
                ? new Lazy<OperationXPO>(() => operation)
                : lastOperation;
        }

        /// <summary>
        /// Selects this object's operation whose ChangingTime equals the maximum ChangingTime among
        /// its operations. If several share that time, FindObject returns one of them.
        /// </summary>
        private void InitLastOperation() =>
            lastOperation = new Lazy<OperationXPO>(() =>
            {
                // A read during load or save logs a warning and yields null. Lazy caches that
                // null, so LastOperation stays null until InitLastOperation or
                // UpdateLatestOperation replaces it.
                if (IsLoading || IsSaving)
                {
					TimexLog.Application.LogWarning("Не подсчитано значение {0} при загрузке или сохранении", nameof(lastOperation));
					return null;
                }

                return Session
                    .FindObject<OperationXPO>(CriteriaOperator
                        .Parse($"ExternalSystemObject = ? AND ChangingTime = [<OperationXPO>][ExternalSystemObject = ?].Max(ChangingTime)",
                            this, this));
            });
    }
}
