using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A worktime status.
    /// </summary>
    public sealed class StatusVremeniXPO : XPObject
    {
        public StatusVremeniXPO(Session session) : base(session) { }
    }
}
