using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A worktime calculation rule.
    /// </summary>
    public sealed class RuleXPO : XPObject
    {
        public RuleXPO(Session session) : base(session) { }
    }
}
