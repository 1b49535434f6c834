/*
 * Hosts the service-side device operations. Init opens one unit of work and a sources collection
 * that every plugin handed out by Get shares, and reloads that collection on the given scheduler
 * whenever the observed source types report a change. Get builds a plugin through the factory,
 * binds it to that shared state and listens for its OperationCreated event. Calls between
 * BeginCheck and EndCheck form a batch: EndCheck commits only if some plugin reported an operation
 * in between. Init must run before Get, EndCheck or Dispose, because they use the fields it sets.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDK.GlobalLink.Service;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using TallaRen.Timex.SDK.GlobalLink;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Service
{
    internal sealed class ServiceOperationPluginManager : IPluginManager<IOperation>
    {
        private readonly ServiceOperationsFactory factory = new ServiceOperationsFactory();
        private readonly List<ServiceOperationsPlugin> operations = new List<ServiceOperationsPlugin>();
        /// <summary>
        /// Shared by all handed-out plugins; it is reloaded on the scheduler passed to Init, not on
        /// the notifying thread.
        /// </summary>
        private XPCollection<Shared.XPO.Source.SourceXPO> collection;
        private IDisposable observer;
        /// <summary>
        /// Set by any plugin's OperationCreated; cleared by BeginCheck and again after a commit.
        /// </summary>
        private bool operationCreated;
        private TimexUnitOfWork timexUnitOfWork;

        public void Init(EventLoopScheduler scheduler)
        {
            timexUnitOfWork = new TimexUnitOfWork();
            collection = Static.GetSourcesCollection(timexUnitOfWork);
            // The ids in a notification are ignored; any change reloads the whole collection.
            observer =
                Static.GetSourcesObservingTypes()
                    .GetAggregateObservable()
                    .Subscribe(ids => scheduler.Schedule(() => collection.Reload()));
        }

        public void Dispose()
        {
            observer?.Dispose();
            // ToList copies the list first, because TakeAway removes items from operations while
            // they are being walked.
            operations.ToList().ForEach(TakeAway);
            collection.Dispose();
            timexUnitOfWork.Dispose();
        }

        public IOperation Get(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                // A null or empty type is rejected before the factory sees it.
                throw new ArgumentException();
            }
            var instance = factory.CreateByType(type);
            // Every plugin gets the same unit of work and collection, so EndCheck commits their
            // operations together in a single call.
            instance.Init(timexUnitOfWork, collection);
            operations.Add(instance);
            instance.OperationCreated += OnOperationCreated;

            return instance;
        }

        public void BeginCheck()
        {
            operationCreated = false;
        }

        public void EndCheck()
        {
            if (!operationCreated)
                return;
            // One commit covers the operations that all plugins created since BeginCheck.
            timexUnitOfWork.CommitChangesWithConstraint();
            operationCreated = false;
        }

        public void TakeAway(IOperation operation)
        {
            if (operation == null)
            {
                throw new ArgumentException();
            }
            // The cast throws InvalidCastException for any IOperation that is not a
            // ServiceOperationsPlugin.
            var plugin = (ServiceOperationsPlugin) operation;
            plugin.OperationCreated -= OnOperationCreated;
            operations.Remove(plugin);
        }

        private void OnOperationCreated()
        {
            operationCreated = true;
        }
    }
}
