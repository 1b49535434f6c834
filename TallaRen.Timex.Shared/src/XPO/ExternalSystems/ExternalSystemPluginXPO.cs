/*
 * Persists a plugin that connects an external system. It holds plugin info, connection settings,
 * service, time zone, the root object of the system's tree, and an owned service-info record.
 * Changes are tracked by two flags. Setting Updated, which most setters raise, sets
 * UpdatedForService to the same value, while UpdatedForService can also be set alone from outside.
 * SetChangingTimeIfNeed turns each pending flag into its own timestamp, TimeForUpdate or
 * TimeForServiceUpdate, and both flags ignore writes while the object is loading or saving.
 */
using System;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    [CheckForSave]
    [Notification(typeof(ExternalSystemPluginNotificationProvider))]
    [SDKClass(FriendlyName = "PluginOfSystem", FriendlyNameInPlural = "PluginsOfSystem",
        Property = PropertyGenerator.GetAllProperty)]
    [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"PluginOfSystem")]
    public sealed class ExternalSystemPluginXPO : TimexXPObject, IUpdatable
    {
        private ECategoryRequiringSynchronization categorySynchronization;
        private string connectionSettings;
        private ExternalSystemPluginInfoXPO pluginInfo;
        private ExternalSystemObjectXPO root;
        private ExternalSystemPluginServiceInfoXPO serviceInfo;
        private bool updated;
        private bool updatedForService;
        /// <summary>
        /// Delayed holders are read from the database on first access. Service and time zone share
        /// the System group, and the two timestamps share the Update group.
        /// </summary>
        private readonly XPDelayedProperty service = new XPDelayedProperty();

        private readonly XPDelayedProperty timeForServiceUpdate = new XPDelayedProperty();

        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        private readonly XPDelayedProperty timeZone = new XPDelayedProperty();

        public ExternalSystemPluginXPO(Session session)
            : base(session)
        {
        }

        /// <summary>
        /// Aggregated, so the service-info record is owned by this plugin and deleted with it.
        /// </summary>
        [Aggregated]
        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"ServiceInfo")]
        public ExternalSystemPluginServiceInfoXPO ServiceInfo
        {
            get => serviceInfo;
            set => SetPropertyValue(@"ServiceInfo", ref serviceInfo, value);
        }

        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"PluginInfo")]
        public ExternalSystemPluginInfoXPO PluginInfo
        {
            get => pluginInfo;
            set
            {
                // PluginInfo changes do not raise Updated.
                if (pluginInfo == value)
                    return;
                SetPropertyValue(@"PluginInfo", ref pluginInfo, value);
            }
        }

        [DbType(@"NTEXT")]
        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"ConnectionSettings")]
        public string ConnectionSettings
        {
            get => connectionSettings;
            set
            {
                // Compares references, not text, so assigning an equal string held in a different
                // instance still counts as a change and raises Updated.
                if (ReferenceEquals(connectionSettings, value))
                    return;
                SetPropertyValue(@"ConnectionSettings", ref connectionSettings, value);
                Updated = true;
            }
        }

        [SDKProperty]
        [Delayed(@"service", @"System", true)]
        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"Service")]
        public ServiceXPO Service
        {
            get => (ServiceXPO) service.Value;
            set
            {
                if ((ServiceXPO) service.Value == value)
                    return;
                service.Value = value;
                Updated = true;
            }
        }

        [SDKProperty]
        [Delayed(@"timeZone", @"System", true)]
        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"TimeZone")]
        public TimeZoneXPO TimeZone
        {
            get => (TimeZoneXPO) timeZone.Value;
            set
            {
                // Compares through the property getter, which reads the delayed value.
                if (TimeZone == value)
                    return;
                timeZone.Value = value;
                Updated = true;
            }
        }

        [SDKProperty]
        [DXDisplayName(typeof(ExternalSystemPluginXPO), @"Timex", @"Root")]
        public ExternalSystemObjectXPO Root
        {
            get => root;
            set
            {
                if (root == value)
                    return;
                SetPropertyValue(@"Root", ref root, value);
                Updated = true;
            }
        }

        public ECategoryRequiringSynchronization CategorySynchronization
        {
            get => categorySynchronization;
            set
            {
                if (categorySynchronization == value)
                    return;
                SetPropertyValue(@"CategorySynchronization", ref categorySynchronization, value);
                Updated = true;
            }
        }

        [Delayed(@"timeForUpdate", @"Update", true)]
        public DateTime TimeForUpdate
        {
            get => (DateTime) timeForUpdate.Value;
            set => timeForUpdate.Value = value;
        }

        [Delayed(@"timeForServiceUpdate", @"Update", true)]
        public DateTime TimeForServiceUpdate
        {
            get => (DateTime) timeForServiceUpdate.Value;
            set => timeForServiceUpdate.Value = value;
        }

        /// <summary>
        /// The chained assignment sets UpdatedForService to the same value, so true makes both
        /// timestamps due. Reads are not guarded.
        /// </summary>
        [NonPersistent]
        private bool Updated
        {
            get => updated;
            set
            {
                if (IsSaving || IsLoading)
                    return;
                UpdatedForService = updated = value;
            }
        }

        [NonPersistent]
        public bool UpdatedForService
        {
            get => updatedForService;
            set
            {
                if (IsSaving || IsLoading)
                    return;
                updatedForService = value;
            }
        }

        /// <summary>
        /// Checks the two flags independently. Example: after ConnectionSettings changes, both
        /// flags are true and a call with 10:00 sets both timestamps and clears both; if only
        /// UpdatedForService was set, only TimeForServiceUpdate becomes 10:00. UpdatedForService is
        /// cleared through its property, so during load or save that clear is ignored.
        /// </summary>
        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            if (Updated)
            {
                TimeForUpdate = changingTime;
                // Clearing the field instead of the property leaves UpdatedForService set, so the
                // service timestamp below is still written in this call.
                updated = false;
            }

            if (!UpdatedForService)
                return;
            TimeForServiceUpdate = changingTime;
            UpdatedForService = false;
        }

        public override void AfterConstruction()
        {
            // New plugins get their own service-info record and start with both flags raised, so
            // the first SetChangingTimeIfNeed stamps both times.
            base.AfterConstruction();
            ServiceInfo = new ExternalSystemPluginServiceInfoXPO(Session);
            TimeForUpdate = default(DateTime);
            TimeForServiceUpdate = default(DateTime);
            Updated = true;
        }

        /// <summary>
        /// Raises both flags so a deletion is also stamped by SetChangingTimeIfNeed.
        /// </summary>
        protected override void OnDeleting()
        {
            Updated = true;
        }
    }
}
