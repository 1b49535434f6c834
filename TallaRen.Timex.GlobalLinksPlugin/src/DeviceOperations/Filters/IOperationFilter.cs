using System.Collections.Generic;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters
{
    /// <summary>
    /// Keeps the sources of one kind that an operation of the type can be done on.
    /// </summary>
    internal interface IOperationFilter
    {
        IEnumerable<SourceXPO> FilterCollection(IEnumerable<SourceXPO> collection, OperationTypeXPO.ETypes operationType);
    }
}
