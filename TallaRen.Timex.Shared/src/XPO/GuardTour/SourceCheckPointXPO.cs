using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.Shared.XPO.GuardTour
{
    /// <summary>
    /// A guard-tour check point as an event source.
    /// </summary>
    public sealed class SourceCheckPointXPO : SourceXPO
    {
        public SourceCheckPointXPO(Session session) : base(session) { }
    }
}
