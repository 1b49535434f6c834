/*
 * Creates and tracks UserInterfacePlugin instances that all share one TimexUnitOfWork, and keeps
 * that unit of work current by reloading services, external systems and system plugins whenever
 * their notifications arrive. Get parses the type string, builds and initializes a plugin and
 * records it; TakeAway disposes one plugin and forgets it. Dispose stops the notifications first,
 * then takes away every tracked plugin, and disposes the shared unit of work last.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    using TallaRen.ArmoGet.ArmoLib.LinqEx;

    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.GlobalLinksPlugin.Common;
    using TallaRen.Timex.SDK.GlobalLink;
    using TallaRen.Timex.SDK.GlobalLink.UI;
    using TallaRen.Timex.SDKService.SDKClasses;
    using EOperationType = TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.EOperationType;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;

    internal sealed class UserInterfaceOperationPluginManager : IPluginProvider<IPlugin>
    {
        private readonly TimexUnitOfWork timexUnitOfWork;

        private readonly CompositeDisposable observers = new CompositeDisposable();

        private readonly List<UserInterfacePlugin> operations = new List<UserInterfacePlugin>();

        internal UserInterfaceOperationPluginManager()
        {
            this.timexUnitOfWork = new TimexUnitOfWork();

            // The notified ids are reloaded or added on the synchronization context that is
            // current when the manager is constructed.
            this.observers.Add(ENotificationType.Services.GetObserver().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(ids => this.timexUnitOfWork.ControllerServices.ReloadOrAdd(ids.ToList())));
            this.observers.Add(ENotificationType.Systems.GetObserver().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(ids => this.timexUnitOfWork.ControllerExternalSystemObjects.ReloadOrAdd(ids.ToList())));
            this.observers.Add(ENotificationType.PluginsOfSystem.GetObserver().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe(ids => this.timexUnitOfWork.ControllerExternalSystemPlugin.ReloadOrAdd(ids.ToList())));
        }

        public void Dispose()
        {
            this.observers.Dispose();
            // Iterates over a copy because TakeAway removes items from operations; the plugins are
            // released before the unit of work they use.
            this.operations.ToList().ForEach(this.TakeAway);
            this.timexUnitOfWork.Dispose();
        }

        public IPlugin Get(string type)
        {
            // The string is parsed into this plugin's EOperationType and mapped to the stored
            // operation type before the plugin is built and initialized.
            var result = new UserInterfacePlugin(this.timexUnitOfWork, type.Parse<EOperationType>().ToOperationType());
            result.Init();
            this.operations.Add(result);

            return result;
        }

        public void TakeAway(IPlugin plugin)
        {
            // A null plugin is rejected; a plugin of another type fails the cast below.
            if (plugin == null)
            {
                throw new ArgumentException();
            }

            var userInterfacePlugin = (UserInterfacePlugin)plugin;
            userInterfacePlugin.Dispose();

            this.operations.Remove(userInterfacePlugin);
        }
    }
}
