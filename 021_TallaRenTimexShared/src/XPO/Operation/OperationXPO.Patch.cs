using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    public sealed partial class OperationXPO
    {
        private OperationStatusXPO status;

        public OperationStatusXPO Status
        {
            get { return status; }
            set { SetPropertyValue(nameof(Status), ref status, value); }
        }

        /// <summary>
        /// Moves the operation to the state (its record of the store, added when the store has none) and stamps
        /// the change.
        /// </summary>
        public void SetStatus(OperationStatusXPO.EStatus newStatus)
        {
            Status = Session.FindObject<OperationStatusXPO>(PersistentCriteriaEvaluationBehavior.InTransaction,
                         new BinaryOperator(nameof(OperationStatusXPO.Status), newStatus))
                     ?? new OperationStatusXPO(Session) { Status = newStatus };
            ChangingTime = DateTime.UtcNow;
        }
    }
}
