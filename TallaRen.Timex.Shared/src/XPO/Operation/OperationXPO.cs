using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Operator;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    /// <summary>
    /// An operation queued for a source (a device or an external system object); ChangingTime is when its state
    /// last changed.
    /// </summary>
    public sealed class OperationXPO : XPObject
    {
        private DateTime changingTime;
        private ExternalSystemObjectXPO externalSystemObject;
        private OperationTypeXPO type;
        private SourceXPO source;
        private TimexOperator2XPO @operator;
        private string parameter;
        private OperationStatusXPO status;

        public OperationXPO(Session session) : base(session) { }

        public DateTime ChangingTime
        {
            get { return changingTime; }
            set { SetPropertyValue(nameof(ChangingTime), ref changingTime, value); }
        }

        public ExternalSystemObjectXPO ExternalSystemObject
        {
            get { return externalSystemObject; }
            set { SetPropertyValue(nameof(ExternalSystemObject), ref externalSystemObject, value); }
        }

        public OperationTypeXPO Type
        {
            get { return type; }
            set { SetPropertyValue(nameof(Type), ref type, value); }
        }

        /// <summary>
        /// What the operation is done on.
        /// </summary>
        public SourceXPO Source
        {
            get { return source; }
            set { SetPropertyValue(nameof(Source), ref source, value); }
        }

        /// <summary>
        /// Who asked for it; none when the service queued it itself.
        /// </summary>
        public TimexOperator2XPO Operator
        {
            get { return @operator; }
            set { SetPropertyValue(nameof(Operator), ref @operator, value); }
        }

        /// <summary>
        /// The operation's argument as text (an access point, an output index, settings), or none.
        /// </summary>
        public string Parameter
        {
            get { return parameter; }
            set { SetPropertyValue(nameof(Parameter), ref parameter, value); }
        }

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
