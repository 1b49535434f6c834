using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A work schedule.
    /// </summary>
    public sealed class GrafikRabotiXPO : XPObject
    {
        public GrafikRabotiXPO(Session session) : base(session) { }
    }
}
