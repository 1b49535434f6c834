using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A saved filter of reports and event views.
    /// </summary>
    public sealed class FilterControlXPO : XPObject
    {
        public FilterControlXPO(Session session) : base(session) { }
    }
}
