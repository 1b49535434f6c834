using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Events.Audit
{
    /// <summary>
    /// An audited change of an object: the changed member's old and new values, serialized
    /// (Serialization.SerializeData).
    /// </summary>
    public sealed class AuditObjectChangedEvent1XPO : XPObject
    {
        private byte[] binaryOldValue;
        private byte[] binaryNewValue;

        public AuditObjectChangedEvent1XPO(Session session) : base(session) { }

        public byte[] BinaryOldValue
        {
            get { return binaryOldValue; }
            set { SetPropertyValue(nameof(BinaryOldValue), ref binaryOldValue, value); }
        }

        public byte[] BinaryNewValue
        {
            get { return binaryNewValue; }
            set { SetPropertyValue(nameof(BinaryNewValue), ref binaryNewValue, value); }
        }
    }
}
