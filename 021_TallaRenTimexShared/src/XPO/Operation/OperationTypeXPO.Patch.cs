using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    public sealed partial class OperationTypeXPO
    {
        [Association("OperationType-ScoreboardCells")]
        public XPCollection<ScoreboardCellSettingsXPO> ScoreboardCells
        {
            get { return GetCollection<ScoreboardCellSettingsXPO>(nameof(ScoreboardCells)); }
        }
    }
}
