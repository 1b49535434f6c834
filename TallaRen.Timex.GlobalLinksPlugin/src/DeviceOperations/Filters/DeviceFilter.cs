/*
 * Narrows a mixed source collection to its Device1XPO items and passes them, with the requested
 * operation type, to GetDevicesSupportedOperation; the creators derived from this class start from
 * that result.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters
{
    [OperationSource(ENotificationType.DevicesForService, typeof(Device1XPO))]
    internal class DeviceFilter : IOperationFilter
    {
        public IEnumerable<SourceXPO> FilterCollection(IEnumerable<SourceXPO> collection,
            OperationTypeXPO.ETypes operationType)
        {
            // OfType drops every item of another source type, so callers may hand over the whole
            // source collection.
            return collection.OfType<Device1XPO>().GetDevicesSupportedOperation(operationType);
        }
    }
}
