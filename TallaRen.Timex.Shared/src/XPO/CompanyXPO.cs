using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A company: the top department of its departments and staff.
    /// </summary>
    public sealed class CompanyXPO : DepartmentXPO
    {
        public CompanyXPO(Session session) : base(session) { }
    }
}
