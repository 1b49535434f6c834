/*
 * Queues one controller operation per selected output. Each operation is sent to the output's
 * device, with a parameter string that tells the device which output to act on.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.VhodiVihodi;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators
{
    internal sealed class OutputOperationsCreator : OutputFilter, IOperationsCreator
    {
        public void CreateOperations(TimexUnitOfWork uow, IEnumerable<SourceXPO> sources,
            HashSet<int> selectedSourcesOids, OperationTypeXPO.ETypes opType)
        {
            // Outputs with no Index are skipped even for impulse operations, which send the Oid
            // instead. Example: an output with Oid 57 and Index 2 gives "57" for
            // ImpulseOutputOperation and "2" for turning it on or off.
            FilterCollection(sources, opType).OfType<VihodXPO>()
                .Where(item => selectedSourcesOids.Contains(item.Oid) && item.Index.HasValue).ForEach(item => uow
                    .ControllerOperations.Create(opType, item.Device, null,
                        opType == OperationTypeXPO.ETypes.ImpulseOutputOperation
                            ? item.Oid.ToString()
                            : item.Index.ToString()));
        }
    }
}
