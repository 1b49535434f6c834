/*
 * Persistent device-service record owned by a workstation. It holds a local ID, a name, a status
 * object and the devices attached through the Service-Devices association. Its Workstation
 * reference is delayed and forms the other end of RabochayaStanciyaXPO.Services. The
 * connection-string properties borrow that workstation's client address and port and append a path
 * containing LocalID. A private dirty flag, raised by Name changes, creation and deletion and
 * ignored during loading or saving, is turned into a TimeForUpdate stamp by SetChangingTimeIfNeed.
 */
using System;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.CommonClasses.Attributes;

namespace TallaRen.Timex.Shared.XPO
{
    [SDKClass(FriendlyName = @"Service", FriendlyNameInPlural = @"Services", Property = PropertyGenerator.GetAllProperty)]
    [Notification(typeof(BaseNotificationProvider))]
    [DXDisplayName(typeof(ServiceXPO), "Timex", "Service")]
    public sealed class ServiceXPO : XPObject, IUpdatable
    {
        private string computerName;
        private DateTime lastOnlineTimeServerUTC;
        private string localId;
        private string name;
        private RabochayaStanciyaXPO rabochayaStanciya;
        private ServiceStatusXPO status;
        private bool updated;
        private readonly XPDelayedProperty timeForUpdate = new XPDelayedProperty();
        /// <summary>
        /// Holder for the delayed Workstation reference, loaded on first access.
        /// </summary>
        private readonly XPDelayedProperty workstation = new XPDelayedProperty();

        public ServiceXPO(Session session) : base(session)
        {
        }

        [DXDisplayName(typeof (ServiceXPO), "Timex", "ComputerName")]
        [Obsolete]
        public string ComputerName
        {
            get
            {
                return computerName;
            }
            set
            {
                SetPropertyValue("ComputerName", ref computerName, value);
            }
        }

        [Association("Service-Devices")]
        public XPCollection<Device1XPO> Devices
        {
            get { return GetCollection<Device1XPO>("Devices"); }
        }

        [NonPersistent]
        [DXDisplayName(typeof(ServiceXPO), "Timex", "LastRefreshTime")]
        [Obsolete]
        public DateTime LastOnlineTime
        {
            get
            {
                // DateTime.ToLocalTime treats Utc and Unspecified values as UTC and converts them
                // to the machine's local zone.
                return LastOnlineTimeServerUTC.ToLocalTime();
            }
        }

        [DXDisplayName(typeof(ServiceXPO), "Timex", "ID")]
        public string LocalID
        {
            get { return localId; }
            set { SetPropertyValue("LocalID", ref localId, value); }
        }

        [DXDisplayName(typeof(ServiceXPO), "Timex", "Status")]
        public ServiceStatusXPO Status
        {
            get { return status; }
            set { SetPropertyValue("Status", ref status, value); }
        }

        [Obsolete]
        public DateTime LastOnlineTimeServerUTC
        {
            get { return lastOnlineTimeServerUTC; }
            set { SetPropertyValue("LastOnlineTimeServerUTC", ref lastOnlineTimeServerUTC, value); }
        }

        [SDKProperty]
        [DXDisplayName(typeof(ServiceXPO), "Timex", "Title")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Equal strings return early, so only a real rename raises the dirty flag.
                if (name == value)
                {
                    return;
                }

                // The flag is raised before the value is stored; the guard drops it while loading
                // or saving.
                Updated = true;
                SetPropertyValue("Name", ref name, value);
            }
        }

        [DXDisplayName(typeof(ServiceXPO), "Timex", "RabStanciya")]
        [Obsolete]
        public RabochayaStanciyaXPO RabochayaStanciya
        {
            get
            {
                return rabochayaStanciya;
            }
            set
            {
                SetPropertyValue("RabochayaStanciya", ref rabochayaStanciya, value);
            }
        }

        /// <summary>
        /// Delayed in its own "Workstation" group with modified-only saving, and paired with the
        /// workstation's Services collection.
        /// </summary>
        [DXDisplayName(typeof(ServiceXPO), "Timex", "RabStanciya")]
        [Association("Workstation-DeviceServices")]
        [Delayed("workstation", "Workstation", true)]
        public RabochayaStanciyaXPO Workstation
        {
            get
            { return (RabochayaStanciyaXPO)this.workstation.Value; }
            set
            { this.workstation.Value = value; }
        }

        [NonPersistent]
        private bool Updated
        {
            get
            {
                return updated;
            }
            set
            {
                if (IsSaving || IsLoading)
                {
                    return;
                }
                updated = value;
            }
        }

        [Delayed("timeForUpdate", "Update", true)]
        public DateTime TimeForUpdate
        {
            get
            { return (DateTime)timeForUpdate.Value; }
            set
            { timeForUpdate.Value = value; }
        }

        [NonPersistent]
        public string DeviceServiceTestConnectConnectionString
        {
            get
            {
                // LocalID "2" gives "Timex/DeviceServiceTestConnect2/", and a null LocalID gives
                // "Timex/DeviceServiceTestConnect/". Workstation must be set, otherwise this
                // dereference throws NullReferenceException.
                return Workstation.GetClientConnectionString(string.Format("Timex/DeviceServiceTestConnect{0}/", LocalID));
            }
        }

        [NonPersistent]
        public string DeviceServiceExternalSystemManager
        {
            get
            {
                // Builds the path the same way as the test-connect string, against the same
                // workstation client endpoint.
                return Workstation.GetClientConnectionString(string.Format("Timex/ExternalSystemCommandersManagerService{0}/", LocalID));
            }
        }

        public void SetChangingTimeIfNeed(DateTime changingTime)
        {
            // Stamps and clears only when a change is pending; a call with no pending change
            // leaves TimeForUpdate as it was.
            if (!Updated)
            {
                return;
            }

            TimeForUpdate = changingTime;
            updated = false;
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();

            // Every new service gets its own status object in the same session.
            Status = new ServiceStatusXPO(Session);

            // MinValue marks a service that has not been stamped yet.
            TimeForUpdate = DateTime.MinValue;
            // Goes through the guarded setter, unlike the direct field writes used in
            // RabochayaStanciyaXPO and ReportTemplateXPO.
            Updated = true;
        }

        protected override void OnDeleting()
        {
            // Deletion counts as a change so it is stamped on the next SetChangingTimeIfNeed call.
            Updated = true;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
