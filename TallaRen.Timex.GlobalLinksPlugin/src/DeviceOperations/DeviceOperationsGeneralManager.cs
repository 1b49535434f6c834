/*
 * Exposes the device operations to the host as one factory: the type names come from
 * EOperationType, and each call to the provider getters builds a new UI provider or a new service
 * plugin manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Service;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.UI;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.SDK.GlobalLink.UI;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations
{
    /// <summary>
    /// MEF export of the device operations: one type per EOperationType name.
    /// </summary>
    [Export(typeof(IFactory<IOperation>))]
    public sealed class DeviceOperationsGeneralManager : IFactory<IOperation>
    {
        public IEnumerable<string> GetTypes()
        {
            // The names come in declaration order, and the UI provider parses each name back to
            // the OperationTypeXPO.ETypes value with the same text.
            return Enum.GetNames(typeof(EOperationType)).ToList();
        }

        public IPluginProvider<IPlugin> GetUIProvider()
        {
            return new UserInterfaceOperationsProvider();
        }

        public IPluginManager<IOperation> GetServiceProvider()
        {
            return new ServiceOperationPluginManager();
        }
    }
}
