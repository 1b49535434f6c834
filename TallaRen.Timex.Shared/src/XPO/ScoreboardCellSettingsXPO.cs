using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A cell of a monitoring scoreboard: the operations its menu offers.
    /// </summary>
    public sealed class ScoreboardCellSettingsXPO : XPObject
    {
        public ScoreboardCellSettingsXPO(Session session) : base(session) { }

        [Association("OperationType-ScoreboardCells")]
        public XPCollection<OperationTypeXPO> AvailableCommands
        {
            get { return GetCollection<OperationTypeXPO>(nameof(AvailableCommands)); }
        }
    }
}
