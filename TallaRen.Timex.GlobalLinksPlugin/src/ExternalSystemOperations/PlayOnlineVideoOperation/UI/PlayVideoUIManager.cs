/*
 * Hands out settings pages for the "PlayOnlineVideo" operation, all sharing one unit of work.
 * Three subscriptions, on the synchronization context of the constructing thread, reload or add
 * the workstations, external system objects and system plugins whose ids each notification
 * carries, so open pages see changes made elsewhere. Dispose ends the subscriptions, then releases
 * each page and the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.UI;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.UI
{
    /// <summary>
    /// Settings screens of "PlayOnlineVideo"; they share one unit of work, kept current on the UI thread.
    /// </summary>
    internal sealed class PlayVideoUIManager : IPluginProvider<IPlugin>
    {
        private readonly TimexUnitOfWork uow = new TimexUnitOfWork();
        private readonly List<IDisposable> observers = new List<IDisposable>();
        private readonly List<PlayVideoUIPlugin> plugins = new List<PlayVideoUIPlugin>();

        public PlayVideoUIManager()
        {
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Workstations)
                .Subscribe(ids => this.uow.ControllerRabochieStancii.ReloadOrAdd(ids.ToList())));
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Systems)
                .Subscribe(ids => this.uow.ControllerExternalSystemObjects.ReloadOrAdd(ids.ToList())));
            this.observers.Add(GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.PluginsOfSystem)
                .Subscribe(ids => this.uow.ControllerExternalSystemPlugin.ReloadOrAdd(ids.ToList())));
        }

        public IPlugin Get(string type)
        {
            // This manager serves the single type name PlayVideoGeneralManager.PlayVideo.
            if (type != PlayVideoGeneralManager.PlayVideo)
            {
                throw new ArgumentException();
            }

            // The page is recorded before it is returned, so Dispose can release it later if the
            // host never calls TakeAway.
            return new PlayVideoUIPlugin(this.uow).Do(item => this.plugins.Add(item));
        }

        public void TakeAway(IPlugin plugin)
        {
            if (plugin == null)
            {
                throw new ArgumentException();
            }

            var item = (PlayVideoUIPlugin)plugin;
            item.Dispose();
            this.plugins.Remove(item);
        }

        public void Dispose()
        {
            this.observers.ForEach(observer => observer.Dispose());
            // ToList iterates over a copy, because TakeAway removes each page from the list.
            this.plugins.ToList().ForEach(this.TakeAway);
            // The unit of work goes last, since the pages read workstations and cameras from it
            // until they are disposed.
            this.uow.Dispose();
        }
    }
}
