using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source
{
    /// <summary>
    /// A kind of event source; the database holds one record per kind.
    /// </summary>
    public sealed class SourceTypeXPO : XPObject
    {
        private eType type;

        public SourceTypeXPO(Session session) : base(session) { }

        public eType Type
        {
            get { return type; }
            set { SetPropertyValue(nameof(Type), ref type, value); }
        }

        /// <summary>
        /// The stored record of that kind, or null when the database has none.
        /// </summary>
        public static SourceTypeXPO FindType(Session session, eType type)
        {
            return session.FindObject<SourceTypeXPO>(new BinaryOperator(nameof(Type), type));
        }

        /// <summary>
        /// Stored by number: the values the SDK's ESourceType carries.
        /// </summary>
        public enum eType
        {
            Device = 0,
            AccessPoint = 1,
            RegistrationPoint = 2,
            Workstation = 4,
            AdditionalReader = 5,
            Enter = 6,
            Exit = 7,
            LogicalLink = 8,
            LogicalElement = 9,
            GlobalLink = 10,
            ExternalSystem = 11,
            GuardTourCheckPoint = 12
        }
    }
}
