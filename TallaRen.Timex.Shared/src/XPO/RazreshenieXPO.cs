/*
 * Persistent permission record identified by a security-module string, with a comment, an admin
 * flag and a many-to-many link to roles. Its display name is not stored. Instead it is looked up
 * from ResManager using SecModuleID as the key, and the static finder locates a permission by that
 * same key.
 */
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    [DXDisplayName(typeof(RazreshenieXPO), "Timex", 		"Permission")]
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    public sealed class RazreshenieXPO : XPObject
    {

        public RazreshenieXPO(Session session) : base(session) { }

        string secModuleID;
        
        [NonPersistent]
        public string Name
        {
            // Computed on each read, so it follows the current SecModuleID.
            get { return ResManager.GetString(SecModuleID); }
        }

        /// <summary>
        /// The association name matches RoleXPO.Razresheniya; with collections on both ends, XPO
        /// treats this as a many-to-many link.
        /// </summary>
        [Association("Roli-Razresheniya")]
        [DXDisplayName(typeof(RazreshenieXPO), "Timex", 		"Roli")]
        public XPCollection<RoleXPO> Roli
        {
            get { return GetCollection<RoleXPO>(nameof(Roli)); }
        }

        public string SecModuleID
        {
            get { return secModuleID; }
            set { SetPropertyValue(nameof(SecModuleID), ref secModuleID, value); }
        }

        string comment;

        [DbType("NTEXT")]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }

        bool isAdminRazreshenie;
        public bool IsAdminRazreshenie
        {
            get { return isAdminRazreshenie; }
            set { SetPropertyValue(nameof(IsAdminRazreshenie), ref isAdminRazreshenie, value); }
        }
        ///  <summary>
        /// Поиск полномочия по SecModuleID
        /// </summary>
        /// <returns>Найденное полномочие</returns>
        public static RazreshenieXPO FindRazreshenie(Session session, string securityModule)
        {
            // BinaryOperator with two arguments tests equality; FindObject returns null when
            // nothing matches, and returns a single object when several match.
            return session.FindObject<RazreshenieXPO>(new BinaryOperator(nameof(SecModuleID), securityModule));
        }
    }

}
