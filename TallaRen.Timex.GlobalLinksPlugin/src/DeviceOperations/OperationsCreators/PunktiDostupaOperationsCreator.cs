/*
 * Queues one controller operation per selected access point (PunktDostupa2XPO). Each operation
 * goes to the point's device, with the point's Oid as its parameter string; no index check applies
 * here.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.PunktiDostupa;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators
{
    internal sealed class PunktiDostupaOperationsCreator : PunktiDostupaFilter, IOperationsCreator
    {
        public void CreateOperations(TimexUnitOfWork uow, IEnumerable<SourceXPO> sources,
            HashSet<int> selectedSourcesOids, OperationTypeXPO.ETypes opType)
        {
            // Formatting the Oid with the invariant culture keeps its text free of
            // culture-specific formatting, so Oid 1234 becomes "1234".
            FilterCollection(sources, opType).OfType<PunktDostupa2XPO>()
                .Where(item => selectedSourcesOids.Contains(item.Oid)).ForEach(item => uow.ControllerOperations.Create(
                    opType, item.Device, null, item.Oid.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
