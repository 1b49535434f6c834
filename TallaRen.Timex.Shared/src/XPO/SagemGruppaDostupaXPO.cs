using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// An access group of Sagem terminals.
    /// </summary>
    public sealed class SagemGruppaDostupaXPO : XPObject
    {
        public SagemGruppaDostupaXPO(Session session) : base(session) { }
    }
}
