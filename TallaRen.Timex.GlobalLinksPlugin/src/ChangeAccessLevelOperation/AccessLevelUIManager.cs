/*
 * Serves the settings UI plugins for the "ChangeAccessLevel" operation and keeps their shared data
 * up to date. The constructor creates one TimexUnitOfWork and a SourcesCollection bound to it, and
 * every plugin from Get receives both. Four notification streams reload or add the notified ids in
 * the matching controller of that unit of work. Plugins stay tracked until TakeAway disposes them,
 * and Dispose shuts everything down.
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
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation
{
    /// <summary>
    /// Класс AccessLevelUIManager реализует управление объектом AccessLevelUIPlugin.
    /// </summary>
    internal sealed class AccessLevelUIManager : IPluginProvider<IPlugin>, IDisposable
    {
        /// <summary>
        /// Набор Observer-ов на подписку сообщений.
        /// </summary>
        private readonly List<IDisposable> observers = new List<IDisposable>();

        /// <summary>
        /// Набор UI интерфейсов плагина.
        /// </summary>
        private readonly List<AccessLevelUIPlugin> plugins = new List<AccessLevelUIPlugin>();

        /// <summary>
        /// Поле "Источники данных".
        /// </summary>
        private readonly SourcesCollection sourcesCollection;

        /// <summary>
        /// Поле "Unit Of Work".
        /// </summary>
        private readonly TimexUnitOfWork uow;

        /// <summary>
        /// Конструктор AccessLevelUIManager.
        /// Выполняет инициализацию Unit Of Work при помощи конструктора TimexUnitOfWork().
        /// Создает источники данных (sourcesCollection).
        /// Производит подписку на ряд сообщений.
        /// </summary>
        public AccessLevelUIManager()
        {
            this.uow = new TimexUnitOfWork();

            this.sourcesCollection = new SourcesCollection
            {
                Session = this.uow,
                DeleteObjectOnRemove = false
            };

            // Each subscription handle is kept so that Dispose can stop it, and the ids are copied
            // with ToList before ReloadOrAdd gets them.
            this.observers.Add(
                GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Employees)
                .Subscribe(ids => this.uow.ControllerEmployees.ReloadOrAdd(ids.ToList())));

            this.observers.Add(
                GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.Departments)
                .Subscribe(ids => this.uow.ControllerDepartments.ReloadOrAdd(ids.ToList())));

            this.observers.Add(
                GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.AccessLevels)
                .Subscribe(ids => this.uow.ControllerUrovniDostupa.ReloadOrAdd(ids.ToList())));

            this.observers.Add(
                GlobalLinksPluginHelper.GetObservableCurrentSyncContext(ENotificationType.GroupCategories)
                .Subscribe(ids => this.uow.ControllerGroupedCategories.ReloadOrAdd(ids.ToList())));
        }

        public IPlugin Get(string type)
        {
            // Only this exact, case-sensitive name is served; any other value, null included,
            // throws ArgumentException.
            if (type != "ChangeAccessLevel")
            {
                throw new ArgumentException();
            }

            // Do records the new plugin in plugins so that Dispose can release it later.
            return new AccessLevelUIPlugin(this.uow, this.sourcesCollection).Do(plugin => this.plugins.Add(plugin));
        }

        public void TakeAway(IPlugin plugin)
        {
            if (plugin == null)
            {
                throw new ArgumentException();
            }

            // A plugin not made by this manager fails this cast with InvalidCastException before
            // anything is disposed.
            var item = (AccessLevelUIPlugin)plugin;
            item.Dispose();

            this.plugins.Remove(item);
        }

        public void Dispose()
        {
            // Subscriptions stop first, so no reload reaches the unit of work while it is torn
            // down.
            this.observers.ForEach(observer => observer.Dispose());
            // A copy is walked because TakeAway removes each plugin from the list itself.
            this.plugins.ToList().ForEach(this.TakeAway);

            this.sourcesCollection.Dispose();
            // The unit of work goes last, after the sources collection that uses it as its
            // Session.
            this.uow.Dispose();
        }
    }
}
