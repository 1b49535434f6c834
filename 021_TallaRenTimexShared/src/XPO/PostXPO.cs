using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An employee's post (job title).
    /// </summary>
    public sealed class PostXPO : XPObject
    {
        public PostXPO(Session session) : base(session) { }
    }
}
