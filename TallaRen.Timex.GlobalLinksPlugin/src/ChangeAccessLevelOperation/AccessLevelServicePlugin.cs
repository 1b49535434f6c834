/*
 * Runs the access-level change when a global link fires. SetSettings must be called before
 * Execute, since ExecuteImpl reads allSettings. Execute does the work in an audit unit of work
 * named after the current thread's user. Employees are gathered from the saved filter and from
 * pins found in the trigger data. Each one gets the configured access levels and, optionally, new
 * card dates, and then the changes are committed. The unit of work passed to the constructor is
 * used only for lookups and filtering; writes go through the audit one.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using TallaRen.ArmoGet.ArmoLib.LinqEx;
	using TallaRen.Timex.Common;
	using TallaRen.Timex.Common.CommonExtensions;
	using TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy;
	using TallaRen.Timex.Common.GlobalLinks;
	using TallaRen.Timex.Common.Others;
	using TallaRen.Timex.SDK.GlobalLink;
	using TallaRen.Timex.SDK.GlobalLink.Service;
	using TallaRen.Timex.SDKService.SDKClasses;
	using TallaRen.Timex.Shared.XPO;
	using CommonExtensions = TallaRen.Timex.Shared.CommonClasses.Extensions;
	using Common;
	
	internal sealed class AccessLevelServicePlugin : IOperation, ISettings {
		private readonly BaseFilter filter;
		private readonly TimexUnitOfWork unitOfWork;
		private AccessLevelPluginSettings allSettings;

		public AccessLevelServicePlugin(TimexUnitOfWork uow) {
			unitOfWork = uow;
			filter = FilterFactory.CreateUnlimitedFilterWithoutSources(uow);
		}

		public void Dispose() {
			if (filter != null) {
				filter.Dispose();
			}
		}

		public void Execute(
			DateTime timeUTC,
			string id,
			IReadOnlyList<string> resultsData,
			Guid activationIdentity) {
			TimexUnitOfWork.RunWithAuditUow(
				Thread.CurrentPrincipal.Identity.Name,
				uow => this.ExecuteImpl(uow, resultsData));
		}

		public void SetSettings(string settings) {
			this.allSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessLevelPluginSettings>(settings);
		}

		private void ExecuteImpl(TimexUnitOfWork uow, IEnumerable<string> resultsData) {
			var currentAccessLevels = uow.GetByIds<UrovenDostupaXPO>(allSettings.AccessLevels, false);
			// Employee ids come from two sources joined by Union, which drops duplicates. The
			// first is the ids matched by the deserialized filter. The second is resolved from
			// each trigger result: the UseEmpFromTrigger variable is parsed, read as a pin, and
			// the employee with that pin is found in the shared collection. A null pin maps to 0,
			// and 0 is also the fallback passed for a failed lookup. Zeros are removed before
			// loading.
			var employers = uow.GetByIds<EmployerXPO>(unitOfWork.ControllerFilters.GetEmployeeIds(
				new Serializer(unitOfWork, null).DeserializeFilterControl(allSettings.Filter), filter)
					.Union(resultsData.Select(item => new VariablesParser(item).SafelyGetValue(pars => pars.Parse(allSettings.UseEmpFromTrigger), string.Empty, e => { })
						.SafelyGetValue(pin => pin == null ? 0 : unitOfWork.ControllerEmployees.Collection.First(emp => emp.Pin == Convert.ToInt32(pin)).Oid, 0, e => { }))
							.Where(item => item != 0)), false);
			employers.ForEach(emp => {
				uow.ControllerEmployees.UpdateAccessLevels(emp, currentAccessLevels);
				// When TimeIntervalType is 0, only access levels change for this employee.
				if (allSettings.TimeIntervalType == 0) {
					return;
				}
				emp.CardValidStartDate = allSettings.StartDate;
				emp.CardValidEndDate = allSettings.EndDate;
			});
			IncrementOperationsManager.CreateIncrementOperationsIfNeed(uow);
			uow.CommitChangesWithConstraint();
		}
	}
}
