/*
 * Performs one fixed service operation type. Init receives the manager's shared unit of work and
 * sources collection, and SetSettings loads the set of selected source Oids. Execute hands these,
 * with the operation type, to the creator and then raises OperationCreated, so the manager commits
 * at EndCheck.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO.Source;
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Common.Plugin;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Service
{
    internal sealed class ServiceOperationsPlugin : IOperation, ISettings
    {
        private readonly IOperationsCreator operationsCreator;
        /// <summary>
        /// Starts as an empty set, so until SetSettings supplies Oids, no source passes the
        /// creators' selection check.
        /// </summary>
        private readonly SerializedProps<HashSet<int>> props = new SerializedProps<HashSet<int>>(new HashSet<int>());
        private readonly OperationTypeXPO.ETypes opType;
        private DevExpress.Xpo.XPCollection<SourceXPO> collection;
        private TimexUnitOfWork unitOfWork;

        internal ServiceOperationsPlugin(OperationTypeXPO.ETypes operationType, IOperationsCreator creator)
        {
            operationsCreator = creator;
            opType = operationType;
        }

        public void SetSettings(string settings)
        {
            props.SetSettings(settings);
        }

        /// <summary>
        /// Queues each selected source's command once, whatever the number of result items.
        /// </summary>
        public void Execute(DateTime timeUTC, string id, IReadOnlyList<string> resultsData, Guid activationIdentity)
        {
            // The time, id, result and activation arguments are not used. Init must run first, or
            // the creator receives a null unit of work and collection.
            operationsCreator.CreateOperations(unitOfWork, collection, props.Properties, opType);
            // Raised even when nothing was queued. The event needs a subscriber, which the manager
            // adds in Get.
            OperationCreated();
        }

        internal event Action OperationCreated;

        public void Init(TimexUnitOfWork uow, DevExpress.Xpo.XPCollection<SourceXPO> sources)
        {
            collection = sources;
            unitOfWork = uow;
        }
    }
}
