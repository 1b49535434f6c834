using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A shift.
    /// </summary>
    public sealed partial class SmenaXPO : XPObject
    {
        public SmenaXPO(Session session) : base(session) { }
    }
}
