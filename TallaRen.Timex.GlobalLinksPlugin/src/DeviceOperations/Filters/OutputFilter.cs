/*
 * Narrows a mixed source collection to the outputs whose device supports a given operation type,
 * for output-change notifications.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.VhodiVihodi;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters
{
    /// <summary>
    /// Ties this filter to output-change notifications and the VihodXPO source type.
    /// </summary>
    [OperationSource(ENotificationType.Outputs, typeof(VihodXPO))]
    internal class OutputFilter : IOperationFilter
    {
        public IEnumerable<SourceXPO> FilterCollection(IEnumerable<SourceXPO> collection,
            OperationTypeXPO.ETypes operationType)
        {
            // Other source kinds are removed by OfType; each output's single device is wrapped in
            // a one-item sequence so the same device-support check used for device sources
            // applies, and the output passes when any device comes back.
            return collection.OfType<VihodXPO>()
                .Where(item => EnumerableEx.Return(item.Device).GetDevicesSupportedOperation(operationType).Any());
        }
    }
}
