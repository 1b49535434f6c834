using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// The key of a system that imports data: the events it imports carry it, so they can be told
    /// from the events of other sources and removed again (an integration's key is its system id).
    /// </summary>
    public sealed class IntegrationKeyXPO : XPObject
    {
        private string key;

        public IntegrationKeyXPO(Session session) : base(session) { }

        public string Key
        {
            get { return key; }
            set { SetPropertyValue(nameof(Key), ref key, value); }
        }

        /// <summary>
        /// The stored key of that text, or a new one that the session's next commit stores.
        /// </summary>
        public static IntegrationKeyXPO FindOrCreate(Session session, string key)
        {
            return session.FindObject<IntegrationKeyXPO>(PersistentCriteriaEvaluationBehavior.InTransaction, new BinaryOperator(nameof(Key), key))
                   ?? new IntegrationKeyXPO(session) { Key = key };
        }
    }
}
