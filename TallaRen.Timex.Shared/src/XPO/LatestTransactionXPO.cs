/*
 * Persistent XPO record pairing a byte payload with a succeeded flag. The payload is a delayed
 * member, so loading a record leaves its bytes unread until SerializedData is first accessed.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    public sealed class LatestTransactionXPO : XPObject
    {
        private bool wasTransactionSucceeded;

        public LatestTransactionXPO(Session session) : base(session)
        { }

        [Delayed(true)]
        public byte[] SerializedData
        {
            get { return this.GetDelayedPropertyValue<byte[]>("SerializedData"); }
            set { this.SetDelayedPropertyValue("SerializedData", value); }
        }

        public bool WasTransactionSucceeded
        {
            get { return wasTransactionSucceeded; }
            set { SetPropertyValue("WasTransactionSucceeded", ref wasTransactionSucceeded, value); }
        }
    }
}
