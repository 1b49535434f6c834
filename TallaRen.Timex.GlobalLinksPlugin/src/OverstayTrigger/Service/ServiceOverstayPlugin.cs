/*
 * Evaluates an overstay trigger. Each check reports the employees selected by the configured
 * filter whose last known area is one of the filtered areas, and whose stay there is at least the
 * configured limit and no longer than the general maximum. Walking state comes from a dictionary
 * keyed by employee that is passed in by the caller. A key-value database stores, for each
 * settings id, employee and first/last-event mode, the entry time already reported, so a single
 * stay fires only once. SetSettings must run before FillTriggerState, because the check relies on
 * the parsed settings and filter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Xpo;
using Newtonsoft.Json;
using LevelDB;
using System.Globalization;
using System.Runtime.Caching;
using System.Text;
using TallaRen.Timex.Common.Controls.EmpsChooser.FilterStrategy;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service
{
	internal sealed class ServiceOverstayPlugin : Trigger
	{
		private readonly BaseFilter baseFilter;
		private readonly ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo> employeesDict;
		private readonly Serializer serializer;
		private readonly DB triggeredInfoDb;
		private readonly TimexUnitOfWork unitOfWork;
		private OverstayTriggerSettings allSettings;
		private FilterControlXPO filter;

		public ServiceOverstayPlugin(TimexUnitOfWork uow, DB triggeredInfoDb,
			ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo> employeesDict)
		{
			this.unitOfWork = uow;
			this.triggeredInfoDb = triggeredInfoDb;
			this.employeesDict = employeesDict;
			
			this.baseFilter = FilterFactory.CreateUnlimitedFilterWithoutSources(uow);
			this.serializer = new Serializer(this.unitOfWork, null);
		}

		public override void SetSettings(string settings)
		{
			this.allSettings = JsonConvert.DeserializeObject<OverstayTriggerSettings>(settings);
			this.filter = this.serializer.DeserializeFilterControl(this.allSettings.Filter);
		}

		public override void FillTriggerState(TriggerState triggerState)
		{
			// A 10-second entry in the process-wide memory cache, keyed by the settings id, makes
			// any repeat call within that window return without adding results. Instances that
			// share a settings id therefore share this throttle.
			if (MemoryCache.Default.Contains(this.allSettings.Id))
			{
				return;
			}
			
			MemoryCache.Default.Add(this.allSettings.Id, string.Empty, DateTimeOffset.Now + TimeSpan.FromSeconds(10));
			var employees = this.unitOfWork.ControllerFilters.GetEmployees(this.filter, this.baseFilter);
			var areas = this.unitOfWork.ControllerFilters.GetAreas(this.filter);
			
			var now = CommonShared.GetServerUTC(this.unitOfWork);

			employees.ForEach(emp =>
			{
				this.employeesDict.TryGetValue(emp, out var dictionaryValue);
				// Skips employees with no walking info and employees whose last area lies outside
				// the filtered areas.
				if (dictionaryValue == null || !areas.Contains(dictionaryValue.LastArea))
				{
					return;
				}
				
				// The HandleByFirstEvent setting chooses whether the stay is measured from the
				// first or the last event in the area.
				var enterAreaTime = this.allSettings.HandleByFirstEvent ? dictionaryValue.FirstAreaEvent : dictionaryValue.LastAreaEvent; 
				
				var overstayTime = now - enterAreaTime;
				// The trigger fires only when the limit is at or below the stay, the stay is at or
				// below the maximum, and this entry time has not been reported yet. For example,
				// with a 30-minute limit, an entry at 10:00 and a server time of 10:45, the stay
				// is 45 minutes, so it fires once. Later checks are then suppressed while the
				// stored ticks still equal the 10:00 ticks.
				if (overstayTime < this.allSettings.AreaTimeLimit || overstayTime > OverstayGeneralManager.MaxOverstayLimit || this.AlreadyTriggered(emp, enterAreaTime))
				{
					return;
				}

				triggerState.ResultData.Add(JsonConvert.SerializeObject(this.OnTriggered(emp, dictionaryValue, enterAreaTime, overstayTime)));
				triggerState.IsTriggered = true;
			});

		}

		private ResultData OnTriggered(EmployerXPO emp, EmployeeWalkingInfo info,
			DateTime enterAreaTime, TimeSpan overstayTime)
		{
			// The entry time's ticks are recorded before the result is built, so a later check
			// that sees the same entry time is suppressed by AlreadyTriggered.
			this.triggeredInfoDb.Put(this.GetInfoDbKey(emp), enterAreaTime.Ticks.ToString(CultureInfo.InvariantCulture));
			
			return new ResultData(new Employee(emp), new Area(info.LastArea), overstayTime);
		}

		private bool AlreadyTriggered(IIdentifiable emp, DateTime enterAreaTime)
		{
			var currentInfo = this.triggeredInfoDb.Get(this.GetInfoDbKey(emp));
			// Only an exact match on the stored ticks counts. A new entry time under the same key
			// fires again and overwrites the stored value.
			return currentInfo != null && Convert.ToInt64(currentInfo, CultureInfo.InvariantCulture) == enterAreaTime.Ticks;
		}

		private string GetInfoDbKey(IIdentifiable emp)
		{
			// Joins the settings id, the employee ID and the mode flag with underscores. The
			// first-event and last-event modes are therefore tracked under separate keys.
			return new StringBuilder().Append(this.allSettings.Id).Append('_')
				.Append(emp.ID).Append('_').Append(this.allSettings.HandleByFirstEvent).ToString();
		}

		public override void AfterOperationExecuted(Guid activationIdentity, IReadOnlyList<string> resultData)
		{}

		public override void Dispose()
		{
			this.baseFilter?.Dispose();
		}
	}
}
