using System;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    /// <summary>
    /// An operation queued for an external system object; ChangingTime is when its state last changed.
    /// </summary>
    public sealed class OperationXPO : XPObject
    {
        private DateTime changingTime;
        private ExternalSystemObjectXPO externalSystemObject;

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
    }
}
