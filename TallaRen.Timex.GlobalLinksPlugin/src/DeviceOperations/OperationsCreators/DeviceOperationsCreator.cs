/*
 * Queues controller operations for the devices the user selected. It reuses the inherited
 * DeviceFilter result, keeps devices whose Oid is in the selected set, and turns that list into
 * terminals through GetTerminalsForOperation. One operation is created per returned item, with no
 * parameter string.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators
{
    internal sealed class DeviceOperationsCreator : DeviceFilter, IOperationsCreator
    {
        public void CreateOperations(TimexUnitOfWork uow, IEnumerable<SourceXPO> sources,
            HashSet<int> selectedSourcesOids, OperationTypeXPO.ETypes opType)
        {
            // ToList materializes the selected devices before GetTerminalsForOperation. Unlike the
            // output and door creators, Create gets only the operation type, the item and null,
            // with no identifying text.
            FilterCollection(sources, opType).OfType<Device1XPO>()
                .Where(item => selectedSourcesOids.Contains(item.Oid))
                .ToList()
                .GetTerminalsForOperation(opType)
                .ForEach(item => uow.ControllerOperations.Create(opType, item, null));
        }
    }
}
