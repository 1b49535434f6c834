using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Operator
{
    /// <summary>
    /// An operator of the program (a user who logs on); operations record who asked for them.
    /// </summary>
    public sealed class TimexOperator2XPO : SourceXPO
    {
        public TimexOperator2XPO(Session session) : base(session) { }
    }
}
