/*
 * Persistent role record holding a title, a free-text comment, an admin flag and its set of
 * permissions. The permissions are joined many-to-many with RazreshenieXPO through the
 * "Roli-Razresheniya" association, which has a collection on each side. Each role can therefore
 * hold many permissions, and one permission can belong to many roles.
 */
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    [DXDisplayName(typeof(RoleXPO), "Timex", 		"Role")]
    [Log(true)]
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    public sealed class RoleXPO : XPObject
    {
        public RoleXPO(Session session) : base(session) { }

        string name;

        [DXDisplayName(typeof(RoleXPO), "Timex", 		"Title")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// Must keep the same association name as RazreshenieXPO.Roli, or XPO cannot pair the two
        /// collections.
        /// </summary>
        [Association("Roli-Razresheniya")]
        [DXDisplayName(typeof(RoleXPO), "Timex", 		"RazresheniyaVRoli")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public XPCollection<RazreshenieXPO> Razresheniya
        {
            get { return GetCollection<RazreshenieXPO>(nameof(Razresheniya)); }
        }

        string comment;

        /// <summary>
        /// NTEXT column type allows comments longer than the default string column length.
        /// </summary>
        [DbType("NTEXT")]
        [DXDisplayName(typeof(RoleXPO), "Timex", 		"Comment")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(nameof(Comment), ref comment, value); }
        }

        bool isAdminRole;
        public bool IsAdminRole
        {
            get { return isAdminRole; }
            set { SetPropertyValue(nameof(IsAdminRole), ref isAdminRole, value); }
        }

        public override string ToString()
        {
            // A role with no name is shown as an empty string.
            return Name ?? string.Empty;
        }
    }
}
