/*
 * Stores a category of operator rights over working areas. WorkingAreas is one end of the named
 * association, which GetCollection loads from the session on first access.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Operators
{
    /// <summary>
    /// A category of operator rights over working areas.
    /// </summary>
    public sealed class WorkingAreasAccessCategoryXPO : XPObject
    {
        public WorkingAreasAccessCategoryXPO(Session session) : base(session) { }

        [Association("WorkingAreasAccessCategories-WorkingAreas")]
        public XPCollection<RabochayaOblastXPO> WorkingAreas
        {
            get { return GetCollection<RabochayaOblastXPO>(nameof(WorkingAreas)); }
        }
    }
}
