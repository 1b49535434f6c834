/*
 * Hands out ServiceOperationPlugin instances for operations on external system objects, all
 * sharing one unit of work that Init creates and Dispose releases. Each instance's Executed event
 * sets a flag, and EndCheck commits the shared unit of work only when that flag was set since
 * BeginCheck. A host therefore calls BeginCheck, lets operations execute, then calls EndCheck.
 * Change notifications keep the unit of work's external system objects and their plugins current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.Service
{
    /// <summary>
    /// Service side of the operations on external system objects. All operations handed out share one unit of
    /// work; what they queue is committed at most once per BeginCheck/EndCheck cycle.
    /// </summary>
    internal sealed class ServiceOperationPluginManager : IPluginManager<IOperation>
    {
        private readonly List<ServiceOperationPlugin> operations = new List<ServiceOperationPlugin>();
        private IDisposable observer;
        private bool operationCreated;
        private TimexUnitOfWork timexUnitOfWork;

        /// <summary>
        /// Must run before Get. Reloads run on the given scheduler.
        /// </summary>
        public void Init(EventLoopScheduler scheduler)
        {
            this.timexUnitOfWork = new TimexUnitOfWork();
            // Both subscriptions go into one CompositeDisposable, so Dispose ends them together.
            // ObserveOn moves each reload onto the given scheduler rather than the notifying
            // thread.
            this.observer = new CompositeDisposable
            {
                ENotificationType.Systems.GetObserver().ObserveOn(scheduler)
                    .Subscribe(ids => this.timexUnitOfWork.ControllerExternalSystemObjects.ReloadOrAdd(ids.ToList())),
                ENotificationType.PluginsOfSystem.GetObserver().ObserveOn(scheduler)
                    .Subscribe(ids => this.timexUnitOfWork.ControllerExternalSystemPlugin.ReloadOrAdd(ids.ToList()))
            };
        }

        /// <summary>
        /// A type that is no EOperationType name throws ArgumentException.
        /// </summary>
        public IOperation Get(string type)
        {
            // Every call makes a new instance, even for a type already handed out. The instance
            // shares the manager's unit of work, so what it queues waits for EndCheck's commit.
            var operation = new ServiceOperationPlugin(this.timexUnitOfWork, type.Parse<EOperationType>().ToOperationType());
            operation.Executed += this.OnOperationCreated;
            this.operations.Add(operation);
            return operation;
        }

        public void TakeAway(IOperation plugin)
        {
            if (plugin == null)
            {
                throw new ArgumentException();
            }

            // Throws InvalidCastException for an IOperation this manager did not create.
            var operation = (ServiceOperationPlugin)plugin;
            operation.Executed -= this.OnOperationCreated;
            this.operations.Remove(operation);
        }

        public void BeginCheck()
        {
            this.operationCreated = false;
        }

        public void EndCheck()
        {
            if (!this.operationCreated)
            {
                return;
            }

            this.timexUnitOfWork.CommitChangesWithConstraint();
            this.operationCreated = false;
        }

        public void Dispose()
        {
            this.observer?.Dispose();
            // Iterates over a copy because TakeAway removes from operations, and changing the live
            // list while iterating it would throw.
            this.operations.ToList().ForEach(this.TakeAway);
            this.timexUnitOfWork.Dispose();
        }

        private void OnOperationCreated()
        {
            this.operationCreated = true;
        }
    }
}
