using System.Collections.Generic;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators
{
    /// <summary>
    /// Queues operations of the type for the selected sources of its kind.
    /// </summary>
    internal interface IOperationsCreator
    {
        void CreateOperations(TimexUnitOfWork uow, IEnumerable<SourceXPO> sources, HashSet<int> selectedSourcesOids, OperationTypeXPO.ETypes opType);
    }
}
