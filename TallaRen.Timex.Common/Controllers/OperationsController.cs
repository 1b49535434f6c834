using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Operator;

namespace TallaRen.Timex.Common.Controllers
{
    /// <summary>
    /// The operation queue: each operation waits in the data store until the service that drives its source
    /// carries it out.
    /// </summary>
    public sealed class OperationsController : XpoController<OperationXPO>
    {
        public OperationsController(TimexUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Queues an operation of the type for the source, stamped with the server's time; it is stored with the
        /// unit of work's commit. The operation type is added to the store when it has none of that type yet.
        /// </summary>
        public OperationXPO Create(OperationTypeXPO.ETypes type, SourceXPO source, TimexOperator2XPO @operator = null, string param = null)
        {
            var types = this.UnitOfWork.ControllerOperationTypes;
            return new OperationXPO(this.UnitOfWork)
            {
                Type = types.Find(type) ?? types.Create(type),
                Source = source,
                ExternalSystemObject = source as ExternalSystemObjectXPO,
                Operator = @operator,
                Parameter = param,
                ChangingTime = this.UnitOfWork.GetServerUTC()
            };
        }
    }
}
