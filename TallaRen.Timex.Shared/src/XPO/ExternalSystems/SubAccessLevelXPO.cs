using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    /// <summary>
    /// An access level of an external system, owned by its object: how a person of the access level
    /// identifies at the object and in which time zone.
    /// </summary>
    public sealed class SubAccessLevelXPO : XPObject
    {
        private ExternalSystemObjectXPO externalSystem;
        private UrovenDostupaXPO accessLevel;
        private EIdentificationMode identificationMode;
        private LogicalTimeZoneXPO timeZone;

        public SubAccessLevelXPO(Session session) : base(session) { }

        [Association("ExternalSystem-SubAccessLevels")]
        public ExternalSystemObjectXPO ExternalSystem
        {
            get { return externalSystem; }
            set { SetPropertyValue(nameof(ExternalSystem), ref externalSystem, value); }
        }

        [Association("AccessLevel-SubAccessLevels")]
        public UrovenDostupaXPO AccessLevel
        {
            get { return accessLevel; }
            set { SetPropertyValue(nameof(AccessLevel), ref accessLevel, value); }
        }

        public EIdentificationMode IdentificationMode
        {
            get { return identificationMode; }
            set { SetPropertyValue(nameof(IdentificationMode), ref identificationMode, value); }
        }

        public LogicalTimeZoneXPO TimeZone
        {
            get { return timeZone; }
            set { SetPropertyValue(nameof(TimeZone), ref timeZone, value); }
        }
    }
}
