/*
 * Service-side host for ChangeAccessLevel operations. Init creates one shared unit of work and
 * subscribes to change notifications for employees, departments, access levels, group categories,
 * systems and system plugins. Each batch of ids is reloaded into that unit of work on the given
 * scheduler, and errors are logged. Get must follow Init, because each plugin it creates is built
 * over the shared unit of work. Created plugins are tracked until TakeAway or Dispose disposes
 * them.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Linq;
	using TallaRen.ArmoGet.ArmoLib.LinqEx;
	using TallaRen.Timex.Common.Others;
	using TallaRen.Timex.SDK.GlobalLink.Service;
	using TallaRen.Timex.SDKService.SDKClasses;
	using TallaRen.Timex.Shared.CommonClasses;
	using Common;
	using ENotificationType = TallaRen.Timex.SDKService.SDKClasses.ENotificationType;
	using Observable = System.Reactive.Linq.Observable;
	using CommonExtensions = TallaRen.Timex.Shared.CommonClasses.Extensions;

	internal sealed class AccessLevelServiceManager : IPluginManager<IOperation>, IDisposable {
		/// <summary>
		/// Subscriptions created in Init and disposed in Dispose.
		/// </summary>
		private readonly List<IDisposable> observers = new List<IDisposable>();
		private readonly List<AccessLevelServicePlugin> plugins = new List<AccessLevelServicePlugin>();
		private TimexUnitOfWork uow;

		public void Init(EventLoopScheduler scheduler) {
			uow = new TimexUnitOfWork();
			// Scheduling on the single-threaded event loop keeps reloads of the shared unit of
			// work from running concurrently with each other.
			observers.Add(ENotificationType.Employees.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerEmployees.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
			observers.Add(ENotificationType.Departments.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerDepartments.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
			observers.Add(ENotificationType.AccessLevels.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerUrovniDostupa.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
			observers.Add(ENotificationType.GroupCategories.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerGroupedCategories.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
			observers.Add(ENotificationType.Systems.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerExternalSystemObjects.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
			observers.Add(ENotificationType.PluginsOfSystem.GetObserver().Subscribe(ids =>
				  scheduler.Schedule(() => uow.ControllerExternalSystemPlugin.ReloadOrAdd(ids.ToList()), ex => CommonExtensions.Log(ex))));
		}

		public IOperation Get(string type) {
			if (type != "ChangeAccessLevel") {
				throw new ArgumentException();
			}

			return new AccessLevelServicePlugin(uow).Do(item => plugins.Add(item));
		}

		public void TakeAway(IOperation plugin) {
			if (plugin == null) {
				throw new ArgumentException();
			}
			// An operation not created by this manager's Get fails this cast with
			// InvalidCastException.
			var accessLevelServicePlugin = (AccessLevelServicePlugin)plugin;
			plugins.Remove(accessLevelServicePlugin);
			accessLevelServicePlugin.Dispose();
		}

		public void Dispose() {
			observers.ForEach(observer => observer.Dispose());
			// ToList takes a copy because TakeAway removes items from plugins while the loop runs.
			plugins.ToList().ForEach(TakeAway);
			uow.Dispose();
		}

		public void BeginCheck() {
		}

		public void EndCheck() {
		}
	}
}
