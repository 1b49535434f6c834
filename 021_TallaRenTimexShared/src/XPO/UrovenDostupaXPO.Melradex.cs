using DevExpress.Xpo;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// What the level allows at the objects of external systems, and the id those systems know it by.
    /// A change of a level is notified, so the systems that cache the levels see it.
    /// </summary>
    [Notification(typeof(BaseNotificationProvider))]
    [SDKClass(FriendlyName = "AccessLevel", FriendlyNameInPlural = "AccessLevels")]
    public sealed partial class UrovenDostupaXPO
    {
        private string id;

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
