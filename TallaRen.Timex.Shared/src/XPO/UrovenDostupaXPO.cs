using DevExpress.Xpo;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An access level, shared by many employees.
    /// What the level allows at the objects of external systems, and the id those systems know it by.
    /// A change of a level is notified, so the systems that cache the levels see it.
    /// Where, when and how the employees of the level pass: its devices, its time zone and the way
    /// they identify themselves there.
    /// </summary>
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "AccessLevel", FriendlyNameInPlural = "AccessLevels")]
    public sealed class UrovenDostupaXPO : XPObject
    {
        private string id;
        private LogicalTimeZoneXPO timeZone;
        private EIdentificationMode identificationMode;

        public UrovenDostupaXPO(Session session) : base(session) { }

        public string ID
        {
            get { return id; }
            set { SetPropertyValue(nameof(ID), ref id, value); }
        }

        public LogicalTimeZoneXPO TimeZone
        {
            get { return timeZone; }
            set { SetPropertyValue(nameof(TimeZone), ref timeZone, value); }
        }

        /// <summary>
        /// None leaves it to the device.
        /// </summary>
        public EIdentificationMode IdentificationMode
        {
            get { return identificationMode; }
            set { SetPropertyValue(nameof(IdentificationMode), ref identificationMode, value); }
        }

        [Association("Employees-AccessLevels")]
        public XPCollection<EmployerXPO> Employees
        {
            get { return GetCollection<EmployerXPO>(nameof(Employees)); }
        }

        [Association("AccessLevel-SubAccessLevels")]
        public XPCollection<SubAccessLevelXPO> SubAccessLevels
        {
            get { return GetCollection<SubAccessLevelXPO>(nameof(SubAccessLevels)); }
        }

        [Association("AccessLevels-Devices")]
        public XPCollection<Device1XPO> Devices
        {
            get { return GetCollection<Device1XPO>(nameof(Devices)); }
        }
    }
}
