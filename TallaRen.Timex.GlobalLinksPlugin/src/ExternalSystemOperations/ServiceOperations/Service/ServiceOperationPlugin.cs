using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Common.Plugin;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.Service
{
    /// <summary>
    /// Queues its operation for the external system objects ticked in its settings (PluginOperationProperties),
    /// with the operation's own settings as the parameter.
    /// </summary>
    internal sealed class ServiceOperationPlugin : IOperation, ISettings
    {
        private readonly OperationTypeXPO.ETypes operationType;
        private readonly TimexUnitOfWork unitOfWork;
        private PluginOperationProperties properties = new PluginOperationProperties();

        public ServiceOperationPlugin(TimexUnitOfWork uow, OperationTypeXPO.ETypes type)
        {
            this.unitOfWork = uow;
            this.operationType = type;
        }

        internal event Action Executed;

        public void SetSettings(string settings)
        {
            this.properties = JsonConvert.DeserializeObject<PluginOperationProperties>(settings);
        }

        /// <summary>
        /// Objects deleted since, or that no longer support the operation, are skipped.
        /// </summary>
        public void Execute(DateTime timeUTC, string id, IReadOnlyList<string> resultsData, Guid activationIdentity)
        {
            this.unitOfWork.ControllerExternalSystemObjects.Collection
                .Where(item => this.properties.ExternalSystemOids.Contains(item.Oid)
                               && item.SupportedCommands.Any(command => command.Type == this.operationType))
                .ToList()
                .ForEach(item => this.unitOfWork.ControllerOperations.Create(this.operationType, item, null, this.properties.OperationSettings));
            this.Executed?.Invoke();
        }
    }
}
