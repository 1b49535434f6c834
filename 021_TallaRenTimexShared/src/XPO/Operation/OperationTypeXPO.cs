using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.ExternalSystems;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    /// <summary>
    /// A kind of operation; external system objects list the kinds they support.
    /// </summary>
    public sealed class OperationTypeXPO : XPObject
    {
        public OperationTypeXPO(Session session) : base(session) { }

        [Association("OperationType-ExternalSupportedObject")]
        public XPCollection<ExternalSystemObjectXPO> ExternalSupportedObjects
        {
            get { return GetCollection<ExternalSystemObjectXPO>(nameof(ExternalSupportedObjects)); }
        }
    }
}
