using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The operation types of the store, one object per kind of operation.
    /// </summary>
    public sealed class OperationTypesController : XpoController<OperationTypeXPO>
    {
        public OperationTypesController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The operation type object of that kind, or null when there is none.
        /// </summary>
        public OperationTypeXPO Find(OperationTypeXPO.ETypes type)
        {
            return this.Collection.FirstOrDefault(item => item.Type == type);
        }

        public OperationTypeXPO Create(OperationTypeXPO.ETypes type)
        {
            var operationType = new OperationTypeXPO(this.UnitOfWork) { Type = type };
            this.Collection.Add(operationType);
            return operationType;
        }
    }
}
