using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A group of guard-tour check points.
    /// </summary>
    public sealed class GruppaKontrolnixTochekXPO : XPObject
    {
        public GruppaKontrolnixTochekXPO(Session session) : base(session) { }
    }
}
