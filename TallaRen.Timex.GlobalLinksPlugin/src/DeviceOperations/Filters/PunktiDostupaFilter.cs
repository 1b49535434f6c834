/*
 * Narrows a mixed source collection to the access points whose device supports a given operation
 * type, for access-point-change notifications.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.PunktiDostupa;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters
{
    /// <summary>
    /// Ties this filter to access-point-change notifications and the PunktDostupa2XPO source type.
    /// </summary>
    [OperationSource(ENotificationType.AccessPoints, typeof(PunktDostupa2XPO))]
    internal class PunktiDostupaFilter : IOperationFilter
    {
        public IEnumerable<SourceXPO> FilterCollection(IEnumerable<SourceXPO> collection,
            OperationTypeXPO.ETypes operationType)
        {
            // Other source kinds are removed by OfType, and access points with no device are
            // dropped before the support check, so IsSupportOperation is never called on a null
            // device.
            return collection.OfType<PunktDostupa2XPO>()
                .Where(item => item.Device != null && item.Device.IsSupportOperation(operationType));
        }
    }
}
