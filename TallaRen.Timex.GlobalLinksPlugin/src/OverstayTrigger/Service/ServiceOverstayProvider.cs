/*
 * Keeps a map from each employee to the area they last entered, with the first and last event
 * times of that stay. It hands this map, a LevelDB store and a unit of work to every Overstay
 * trigger it creates. Init must run before Get: it opens the store, seeds the map from stored
 * enter-area events and subscribes to notifications. It posts their handlers to the given
 * scheduler. Area-entry notifications update the map, while employee, department and area
 * notifications reload those collections. Dispose ends the subscriptions, disposes each trigger,
 * then the unit of work and the store.
 */
using LevelDB;

namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Concurrency;
    using TallaRen.ArmoGet.ArmoLib.LinqEx;
	    using TallaRen.Timex.Common.CommonExtensions;
	    using TallaRen.Timex.Common.Others;
	    using TallaRen.Timex.Common.Others.Log;
    using TallaRen.Timex.SDK.GlobalLink;
	    using TallaRen.Timex.SDK.GlobalLink.Service;
    using TallaRen.Timex.SDKService.SDKClasses;
	    using TallaRen.Timex.Shared.CommonClasses;
    using TallaRen.Timex.Shared.XPO;
	    using TallaRen.Timex.Shared.XPO.Events.Oblast;

    internal sealed class ServiceOverstayProvider : IPluginManager<Trigger>, IPluginProvider<Trigger>, IDisposable
    {
        /// <summary>
        /// Shared by reference with every trigger. A value is null for an employee who had no
        /// enter-area event when the map was seeded.
        /// </summary>
        readonly ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo> employeesDict =
            new ConcurrentDictionary<EmployerXPO, EmployeeWalkingInfo>();

        readonly List<IDisposable> observers = new List<IDisposable>();
        readonly List<ServiceOverstayPlugin> triggers = new List<ServiceOverstayPlugin>();
        TimexUnitOfWork timexUnitOfWork;
        LevelDB.DB triggeredInfoDb;

        public void Init(EventLoopScheduler scheduler)
        {
            this.timexUnitOfWork = new TimexUnitOfWork();

            this.triggeredInfoDb = new LevelDB.DB(OverstayGeneralManager.GetTriggeredInfoDBPath(),
                new Options { CreateIfMissing = true });

            this.InitEmployeesDict();

            // Each notification is posted to the scheduler rather than handled inline, and any
            // exception raised there is passed to the logging delegate.
            this.observers.Add(ENotificationType.Employees.GetObserver().Subscribe(ids =>
                    scheduler.Schedule(() => this.timexUnitOfWork.ControllerEmployees.ReloadOrAdd(ids.ToList()), ex => ex.Log())));
            this.observers.Add(ENotificationType.Departments.GetObserver().Subscribe(ids =>
                    scheduler.Schedule(() => this.timexUnitOfWork.ControllerDepartments.ReloadOrAdd(ids.ToList()), ex => ex.Log())));
            this.observers.Add(ENotificationType.Areas.GetObserver().Subscribe(ids =>
                    scheduler.Schedule(() => this.timexUnitOfWork.ControllerAreas.ReloadOrAdd(ids.ToList()), ex => ex.Log())));
            this.observers.Add(ENotificationType.EnterAreaEvents.GetObserver()
                .Subscribe(ids => scheduler.Schedule(() => this.OnNewEvents(ids), ex => ex.Log())));
        }

        public void BeginCheck()
        {}

        public void EndCheck()
        {}

        public Trigger Get(string type)
        {
	        // Only the "Overstay" type is served. Any other string throws.
	        if (type != "Overstay")
	        {
		        throw new System.ArgumentException();
	        }

	        // The trigger is recorded so that Dispose can release it later.
	        return new ServiceOverstayPlugin(this.timexUnitOfWork, this.triggeredInfoDb, this.employeesDict).Do(item => this.triggers.Add(item));
        }

        public void TakeAway(Trigger plugin)
        {
            if (plugin == null)
            {
                throw new System.ArgumentException();
            }
            
            // A plugin from another provider fails this cast with InvalidCastException.
            var trigger = (ServiceOverstayPlugin)plugin;
            trigger.Dispose();
            this.triggers.Remove(trigger);
        }

        public void Dispose()
        {
            this.observers.ForEach(observer => observer.Dispose());
            // Iterates over a copy because TakeAway removes items from triggers.
            this.triggers.ToList().ForEach(this.TakeAway);

            // Released last because the triggers were given this unit of work and this store.
            this.timexUnitOfWork.Dispose();
            this.triggeredInfoDb.Dispose();
        }

        private void OnNewEvents(IEnumerable<int> ids)
        {
            this.timexUnitOfWork.GetByIds<VhodVOblastEvent1XPO>(ids).ForEach(this.OnNewEvent);
        }

        private void OnNewEvent(VhodVOblastEvent1XPO ev)
        {
            var newInfo = new EmployeeWalkingInfo(ev.Oblast, ev.TimeUTC);
            // A new stay begins with both times set to this event if the employee has no entry,
            // has a null entry or was last in a different area. Otherwise only LastAreaEvent
            // moves, and only forward. Example: a stay in area A has its last event at 10:00. A
            // new A event at 09:50 leaves 10:00 in place, and one at 10:30 sets it to 10:30.
            this.employeesDict.AddOrUpdate(ev.Employer, newInfo, (emp, existingInfo) => existingInfo == null || existingInfo.LastArea != ev.Oblast
                   ? newInfo
                   : existingInfo.Do(item => item.LastAreaEvent = Convertor.Max(item.LastAreaEvent, ev.TimeUTC)));
        }

        private void InitEmployeesDict()
        {
            // Numbers each employee's events newest first, once overall and once within each area.
            // The two numbers match only for the unbroken run of newest events in the current
            // area. Example: events A 09:00, B 10:00 and B 11:00 give B11 (1,1), B10 (2,2) and A09
            // (3,1), leaving area B from 10:00 to 11:00.
            var queryResult = this.timexUnitOfWork.ExecuteQuery(
                "SELECT events.Oblast, events.Employer, MIN(TimeUTC), MAX(TimeUTC) " +
                "FROM " +
                    "(SELECT [Employer], [TimeUTC], [Oblast], " +
                    "ROW_NUMBER() over (PARTITION BY Employer, Oblast ORDER BY [TimeUTC] DESC) AS GROUPS, " +
                    "ROW_NUMBER() OVER (PARTITION BY Employer ORDER BY Employer, TimeUTC DESC) AS rowNum " +
                    "FROM [VhodVOblastEvent1XPO] ) AS EVENTS " +
                "WHERE events.groups = events.rowNum " +
                "GROUP BY events.Employer, events.Oblast ");
            // Keyed by Oid. An area Oid from the query that is missing here throws
            // KeyNotFoundException when the entry is built.
            var areasDictionary = this.timexUnitOfWork.ControllerAreas.Collection.ToDictionary(item => item.Oid);

            // A left join: employees with no query row still get one item, whose resultForEmp is
            // null.
            this.timexUnitOfWork.ControllerEmployees.Collection
            .GroupJoin(queryResult.ResultSet[0].Rows.Select(item =>
                       new
                       {
                           AreaOid = (int)item.Values[0],
                           EmployeeOid = (int)item.Values[1],
                           FirstAreaEvent = (DateTime)item.Values[2],
                           LastAreaEvent = (DateTime)item.Values[3],
                       }), employee => employee.Oid, result => result.EmployeeOid, (employee, joins) => new
                       {
                           employee,
                           joins,
                       })
                .SelectMany(e => e.joins.DefaultIfEmpty(), (e, resultForEmp) => new
                                                                                            {
                                                                                                e.employee,
                                                                                                resultForEmp,
                                                                                            })
                .ForEach(item =>
                    {
                        EmployeeWalkingInfo info = null;
                        if (item.resultForEmp != null)
                        {
                            // Keeps the ticks but marks the value as UTC, matching the TimeUTC
                            // column it came from.
                            info = new EmployeeWalkingInfo(areasDictionary[item.resultForEmp.AreaOid])
                            {
                                FirstAreaEvent = new DateTime(item.resultForEmp.FirstAreaEvent.Ticks, DateTimeKind.Utc),
                                LastAreaEvent =
                                    new DateTime(item.resultForEmp.LastAreaEvent.Ticks, DateTimeKind.Utc)
                            };
                        }

                        // Overwrites any existing entry, null included, with the seeded value.
                        this.employeesDict.AddOrUpdate(item.employee, emp => info, (emp, val) => info);
                    });
        }
    }
}
