/*
 * Manages the play-video operations on the service side. Init creates one unit of work and
 * subscribes to system and workstation notifications, which reload objects into that unit of work
 * on the given scheduler. Get creates operations that share this unit of work, tracks them and
 * hooks their Executed event. BeginCheck clears a flag, any execution sets it, and EndCheck
 * commits only when it is set. Init must run before Get or Dispose, because both use the unit of
 * work that Init creates. Dispose stops the subscriptions, detaches every tracked operation, then
 * disposes the unit of work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using DevExpress.Xpo.DB.Exceptions;
using TallaRen.Timex.SDK.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.Service
{
    internal sealed class PlayVideoServiceManager : IPluginManager<IOperation>, IDisposable
    {
        #region private fields

        /// <summary>
        /// Holds the operations handed out by Get that have not yet been taken away; Dispose
        /// detaches each of them.
        /// </summary>
        private readonly List<PlayVideoServicePlugin> operations = new List<PlayVideoServicePlugin>();
        private IDisposable observer;
        /// <summary>
        /// Any tracked operation's Executed event sets this between BeginCheck and EndCheck, and it
        /// decides whether EndCheck commits.
        /// </summary>
        private bool operationCreated;

        private TimexUnitOfWork timexUnitOfWork;

        #endregion

        #region public methods

        public void Dispose()
        {
            observer?.Dispose();

            // ToList takes a copy first, because TakeAway removes items from operations during the
            // loop.
            this.operations.ToList().ForEach(this.TakeAway);

            timexUnitOfWork.Dispose();
        }

        public IOperation Get(string type)
        {
            // Only the play-video type is accepted; any other string, including null, throws.
            if (type != PlayVideoGeneralManager.PlayVideo)
                throw new ArgumentException("type");

            var operation = new PlayVideoServicePlugin(timexUnitOfWork);
            operations.Add(operation);

            // This subscription lets an execution mark the current check window as having changes
            // to commit.
            operation.Executed += OnOperationCreated;
            return operation;
        }

        public void BeginCheck()
        {
            this.operationCreated = false;
        }

        public void EndCheck()
        {
            if (!this.operationCreated)
                return;

            // Commits once per check window, however many operations ran; if none ran, nothing is
            // committed.
            this.timexUnitOfWork.CommitChangesWithConstraint();

            this.operationCreated = false;
        }

        public void TakeAway(IOperation plugin)
        {
            // Null throws here, and a plugin of another type fails the cast below; one that is not
            // tracked is still unhooked, and Remove simply finds nothing.
            if (plugin == null)
                throw new ArgumentException();

            var operation = (PlayVideoServicePlugin)plugin;
            operation.Executed -= OnOperationCreated;
            operations.Remove(operation);
        }

        public void Init(EventLoopScheduler scheduler)
        {
            this.timexUnitOfWork = new TimexUnitOfWork();

            // Both subscriptions sit in one CompositeDisposable so Dispose ends them together;
            // ObserveOn runs each reload on the scheduler passed in.
            this.observer = new CompositeDisposable
            {
                ENotificationType.Systems.GetObserver()
                    .ObserveOn(scheduler)
                    .Subscribe(item => this.timexUnitOfWork.ControllerExternalSystemObjects.ReloadOrAdd(item.ToList())),

                ENotificationType.Workstations.GetObserver()
                    .ObserveOn(scheduler)
                    .Subscribe(item => this.timexUnitOfWork.ControllerRabochieStancii.ReloadOrAdd(item.ToList()))
            };
        }

        #endregion

        #region private methods

        private void OnOperationCreated()
        {
            operationCreated = true;
        }

        #endregion
    }
}
