using DevExpress.Xpo;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An access level, shared by many employees.
    /// </summary>
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "AccessLevel", FriendlyNameInPlural = "AccessLevels")]
    public sealed class UrovenDostupaXPO : XPObject
    {
        private string id;

        public UrovenDostupaXPO(Session session) : base(session) { }

        [Association("Employees-AccessLevels")]
        public XPCollection<EmployerXPO> Employees
        {
            get { return GetCollection<EmployerXPO>(nameof(Employees)); }
        }

        /// <summary>
        /// The id external systems know the access level by.
        /// </summary>
        public string ID
        {
            get { return id; }
            set { SetPropertyValue(nameof(ID), ref id, value); }
        }

        [Association("AccessLevel-SubAccessLevels")]
        public XPCollection<SubAccessLevelXPO> SubAccessLevels
        {
            get { return GetCollection<SubAccessLevelXPO>(nameof(SubAccessLevels)); }
        }
    }
}
