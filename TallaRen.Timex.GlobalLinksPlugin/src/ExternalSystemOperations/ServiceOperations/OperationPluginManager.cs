/*
 * MEF exports this as the IFactory<IOperation> for service operations. It lists the operation type
 * names and creates a new UI provider or service manager on each call, so callers own what they
 * receive.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.Service;
using TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.SDK.GlobalLink.UI;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations
{
    [Export(typeof(IFactory<IOperation>))]
    public sealed class OperationPluginManager : IFactory<IOperation>
    {
        public IEnumerable<string> GetTypes()
        {
            // The type names are the non-obsolete members of EOperationType as strings,
            // materialised into a list.
            return LinqEx.GetEnumNotObsoleteValues<EOperationType>().Select(item => item.ToString()).ToList();
        }

        public IPluginProvider<IPlugin> GetUIProvider()
        {
            return new UserInterfaceOperationPluginManager();
        }

        public IPluginManager<IOperation> GetServiceProvider()
        {
            return new ServiceOperationPluginManager();
        }
    }
}
