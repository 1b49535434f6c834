/*
 * Builds the settings pages of the device operations, one page per requested type, each with a
 * filter chosen by the kind of source its operation acts on. All pages get the same XPCollection
 * of sources from one unit of work. A subscription to the source notifications reloads that
 * collection and refreshes every page still registered. TakeAway releases one page. Dispose ends
 * the subscription first, then releases the pages, the collection and the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using DevExpress.Xpo;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Filters;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.UI;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.UI
{
    /// <summary>
    /// Settings pages of the device operations. The pages share one sources collection, reloaded on the UI
    /// thread when sources change, and each page is refreshed from it.
    /// </summary>
    internal sealed class UserInterfaceOperationsProvider : BasePluginFactory<EOperationType, UserInterfaceOperationsPlugin>, IPluginProvider<IPlugin>
    {
        private readonly List<UserInterfaceOperationsPlugin> plugins = new List<UserInterfaceOperationsPlugin>();
        private readonly TimexUnitOfWork uow = new TimexUnitOfWork();
        private readonly XPCollection<SourceXPO> collection;
        private readonly IDisposable observer;

        /// <summary>
        /// Must be created on the UI thread.
        /// </summary>
        public UserInterfaceOperationsProvider()
        {
            this.collection = Static.GetSourcesCollection(this.uow);
            // The synchronization context is captured here, in the constructor. The reload and the
            // page updates are then posted to that context, on the thread that owns the page
            // controls.
            this.observer = Static.GetSourcesObservingTypes().GetAggregateObservable().ObserveOn(SynchronizationContext.Current)
                .Subscribe(ids =>
                {
                    this.collection.Reload();
                    this.plugins.ForEach(plugin => plugin.UpdateControl(this.collection));
                });
        }

        public IPlugin Get(string type)
        {
            var plugin = this.CreateByType(type);
            plugin.Init(this.collection);
            // Only registered pages are refreshed when the sources change; a page stays in the
            // list until TakeAway.
            this.plugins.Add(plugin);
            return plugin;
        }

        public void TakeAway(IPlugin plugin)
        {
            if (plugin == null)
            {
                throw new ArgumentException();
            }

            // The cast throws InvalidCastException for a plugin that this provider did not create.
            var item = (UserInterfaceOperationsPlugin)plugin;
            item.Dispose();
            this.plugins.Remove(item);
        }

        public void Dispose()
        {
            // Ending the subscription first stops later notifications from reloading the
            // collection or updating pages while they are being disposed.
            this.observer.Dispose();
            // ToList iterates over a copy, because TakeAway removes each page from the list during
            // the loop.
            this.plugins.ToList().ForEach(this.TakeAway);
            this.collection.Dispose();
            // The unit of work is disposed last, after the collection that was loaded through it.
            this.uow.Dispose();
        }

        /// <summary>
        /// Each type lists the sources of the kind its service creator acts on (see ServiceOperationsFactory).
        /// </summary>
        protected override UserInterfaceOperationsPlugin CreateByEnum(EOperationType type)
        {
            // The enum text is parsed as the ETypes value of the same name. For example,
            // SyncTimeOperation becomes ETypes.SyncTimeOperation, and that type gets the
            // DeviceFilter through the default branch.
            var operationType = type.ToString().Parse<OperationTypeXPO.ETypes>();
            switch (type)
            {
                case EOperationType.OpenDoorOperation:
                case EOperationType.CloseDoorOperation:
                case EOperationType.UnblockDoorOperation:
                case EOperationType.ClearAlarmOperation:
                    return new UserInterfaceOperationsPlugin(operationType, new PunktiDostupaFilter());
                case EOperationType.TurnOnOutputOperation:
                case EOperationType.TurnOffOutputOperation:
                case EOperationType.ImpulseOutputOperation:
                    return new UserInterfaceOperationsPlugin(operationType, new OutputFilter());
                default:
                    return new UserInterfaceOperationsPlugin(operationType, new DeviceFilter());
            }
        }
    }
}
