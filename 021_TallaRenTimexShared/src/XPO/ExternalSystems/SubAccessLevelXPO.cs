using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    /// <summary>
    /// An access level of an external system, owned by its object.
    /// </summary>
    public sealed class SubAccessLevelXPO : XPObject
    {
        private ExternalSystemObjectXPO externalSystem;

        public SubAccessLevelXPO(Session session) : base(session) { }

        [Association("ExternalSystem-SubAccessLevels")]
        public ExternalSystemObjectXPO ExternalSystem
        {
            get { return externalSystem; }
            set { SetPropertyValue(nameof(ExternalSystem), ref externalSystem, value); }
        }
    }
}
