using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    /// <summary>
    /// A state of queued operations; the store holds one record per state.
    /// </summary>
    public sealed class OperationStatusXPO : XPObject
    {
        private EStatus status;

        public OperationStatusXPO(Session session) : base(session) { }

        public EStatus Status
        {
            get { return status; }
            set { SetPropertyValue(nameof(Status), ref status, value); }
        }

        public enum EStatus
        {
            New,
            WaitConfirm,
            Error
        }
    }
}
