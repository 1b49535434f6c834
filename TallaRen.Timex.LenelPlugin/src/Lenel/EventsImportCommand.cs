/*
 * Imports Lenel access-control events into Timex, either as a continuous realtime poll or as a
 * one-off paged import. The realtime path runs on one EventLoopScheduler thread: it opens an audit
 * unit of work, builds the reader and the entity managers around it, subscribes to change
 * notifications, and then reschedules a polling pass roughly every 300 ms until the cancellation
 * source fires. The batch path takes managers and settings from the caller, reads events per group
 * of registration points in pages, saves them, and logs any employees, doors or time zones that
 * could not be resolved. Both paths share the reader, manager and canceler fields, so each entry
 * point sets them before use.
 */
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.LenelPlugin.Lenel.Managers;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Common.SDK_Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.Caching;
using System.Threading;
using MoreLinq;
using TochkaRegistracii = TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii.TochkaRegistraciiXPO;
using ImportEventsHelper = TallaRen.Timex.Common.SDK_Helpers.ImportEvents;
using NotificationExtensions = TallaRen.Timex.Common.Others.Extensions;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed class EventsImportCommand
    {
        /// <summary>
        /// Safety margin in days. Import start dates are moved back by it, and
        /// RemoveWorktimeEventsFromDate moves the date forward by it again.
        /// </summary>
        private const int AdditionalImportEventsDays = 7;
        private const int EventTimeBuffer = 1;
        private readonly string connectionString;
        private readonly string systemId;
        private CancellationTokenSource cancellationSource;
        private SDK.ExternalSystem.Interfaces.ICanceler canceler;
        private DepartmentsManager departmentManager;
        private EmployeesManager empManager;
        /// <summary>
        /// Maximum events requested per reader call. The realtime path fixes it at 10000, and the
        /// batch path takes it from the caller.
        /// </summary>
        private int eventsPackCount;
        private ImportSettings importSettings;
        private LinqReader reader;
        private RegPointsManager regPointsManager;
        private ServiceSettings serviceSett;
        private Action<int> setProgress;
        private ElementSettings settings;
        private TimeZonesManager tzManager;

        public EventsImportCommand(string connectionString, string systemId)
        {
            this.connectionString = connectionString;
            // Built without company fields or import settings; ImportRt replaces it with a
            // configured reader, but the batch path uses this one.
            reader = new LinqReader(connectionString, null, null, null);
            this.systemId = systemId;
        }
        /// <summary>
        /// Blocks the calling thread for the whole realtime session. Polling starts one minute in
        /// the past, and the loop exits only when the canceler throws.
        /// </summary>
        public void ImportRealtimeEvents(ElementSettings elementSettings, SDK.ExternalSystem.Interfaces.ICanceler importCanceler)
        {
            settings = elementSettings;
            canceler = importCanceler;
            eventsPackCount = 10000;
            cancellationSource = new CancellationTokenSource();
            using (var scheduler = new EventLoopScheduler())
            {
                ImportRtEvents(scheduler, DateTime.UtcNow.AddMinutes(-1));
                try
                {
                    // Each pass asks the canceler to throw, passing 500. The finally block then
                    // cancels the token, which ends the subscriptions before the scheduler is
                    // disposed.
                    while (true)
                        canceler.ThrowIfCancellationRequested(500);
                }
                finally
                {
                    cancellationSource.Cancel();
                }
            }
        }

        private void ImportRtEvents(IScheduler scheduler, DateTime importEventsFrom)
        {
            // ImportRt runs once inside the resource selector, on the scheduler thread because of
            // SubscribeOn. The never-ending interval only keeps the subscription open, so the unit
            // of work stays alive until the token disposes it.
            Observable.Using(() => TimexUnitOfWork.CreateAuditTimexUnitOfWork("Lenel"),
                    timexUnitOfWork =>
                    {
                        ImportRt(cancellationSource.Token, scheduler, importEventsFrom, timexUnitOfWork);
                        return Observable.Interval(TimeSpan.FromSeconds(1));
                    }).SubscribeOn(scheduler)
                .Subscribe(cancellationSource.Token);
        }

        /// <summary>
        /// Sets up the realtime managers, which all share one unit of work and one reader, then
        /// starts the polling loop. It must run on the scheduler thread, because the notification
        /// handlers and the polling work also touch that unit of work there.
        /// </summary>
        private void ImportRt(CancellationToken cancellationToken, IScheduler scheduler, DateTime importEventsFrom, TimexUnitOfWork timexUnitOfWork)
        {
            var lastEvents = new List<EventL>();
            importSettings = new ImportSettings
            {
                CheckPhotoSize = false,
                ImportCompanies = true,
                ImportDepartments = true,
                ImportEmployees = true,
                ImportEvents = true,
                ImportEventsMode = ImportSettings.EImportEventsMode.OnlyNew,
                ImportPhotos = true,
                ImportPosts = true,
                ImportRegistrationPoints = true,
                OverwriteCompanyStructure = false
            };
            reader = new LinqReader(connectionString, settings.CompanyFieldName, settings.CompanyRemoteFieldName, importSettings);
            var postsManager = new PostsManager(timexUnitOfWork, reader, systemId);
            var compManager = new CompaniesManager(timexUnitOfWork, reader, systemId);
            departmentManager = new DepartmentsManager(timexUnitOfWork, reader, systemId, compManager, settings.Hierarchy);
            empManager = new EmployeesManager(timexUnitOfWork, reader, systemId, postsManager, compManager, departmentManager, importSettings);
            tzManager = new TimeZonesManager(timexUnitOfWork, reader, systemId);
            regPointsManager = new RegPointsManager(timexUnitOfWork, reader, systemId);
            var integrKey = IntegrationKeyXPO.FindOrCreate(timexUnitOfWork, systemId);
            // Commits the integration key that FindOrCreate may have just created, before any
            // events refer to it.
            timexUnitOfWork.CommitChangesWithConstraint();
            // Notifications are marshalled onto the same scheduler, so cached registration points,
            // employees and access levels reload between polling passes rather than during one.
            NotificationExtensions.GetObserver(ENotificationType.RegistrationPoints)
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerRegistrationPoints.ReloadOrAdd(item.ToList()); }, cancellationToken);
            NotificationExtensions.GetObserver(ENotificationType.Employees)
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerEmployees.ReloadOrAdd(item.ToList()); }, exception => exception.Log(), cancellationToken);
            NotificationExtensions.GetObserver(ENotificationType.AccessLevels)
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerUrovniDostupa.ReloadOrAdd(item.ToList()); }, exception => exception.Log(), cancellationToken);
            ImportAction(scheduler, cancellationToken, importEventsFrom, timexUnitOfWork, "LenelRealtime", integrKey, lastEvents);
        }

        /// <summary>
        /// One polling pass, scheduled on the event loop. It queues its own successor unless
        /// cancellation arrives within 300 ms.
        /// </summary>
        private void ImportAction(IScheduler scheduler, CancellationToken cancellationToken, DateTime importEventsFrom,
            TimexUnitOfWork timexUnitOfWork, string lenelRealtimeCacheKey, IntegrationKeyXPO integrKey, List<EventL> lastEvents)
        {
            Scheduler.Schedule(scheduler, () =>
            {
                // The successor is queued before this pass's work runs. Because the event loop
                // runs items one at a time, the successor starts after this pass and reads the
                // importEventsFrom value reassigned below, since the closure captures the variable
                // and not its value.
                if (!cancellationToken.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(300)))
                    Scheduler.Schedule(scheduler, () => ImportAction(scheduler, cancellationToken, importEventsFrom, timexUnitOfWork,
                        lenelRealtimeCacheKey, integrKey, lastEvents));

                try
                {
                    reader.CheckConnection();
                    // Registration point ids are queried 1000 at a time. Each group gets its own
                    // reader call for up to eventsPackCount events from importEventsFrom.
                    regPointsManager.GetAllRegPointIds()
                        .Batch(1000)
                        .ForEach(regPointIds =>
                        {
                            if (cancellationToken.IsCancellationRequested)
                                return;

                            var events = reader.GetEvents(eventsPackCount, importEventsFrom, regPointIds);

                            // A group is skipped when every returned serial number is still in the
                            // cache. This drops a re-read that holds only the boundary events
                            // cached by the previous pass.
                            if (!events.Any() || events.All(item => MemoryCache.Default.Contains(string.Concat(lenelRealtimeCacheKey, item.SERIALNUM))))
                                return;
                            events.Batch(500)
                                .ForEach(evs =>
                                {
                                    if (cancellationToken.IsCancellationRequested)
                                        return;

                                    CommonStatic.CreateEvents(timexUnitOfWork, evs, empManager, regPointsManager, tzManager, integrKey, true);
                                });
                            // Keeps only the events sharing the last event's UTC time. These set
                            // the next start time and are cached by serial number.
                            lastEvents.AddRange(events.Where(item => item.EVENT_TIME_UTC == events.Last().EVENT_TIME_UTC));
                        });
                }
                catch (Exception ex)
                {
                    // Reader or save failures are logged and swallowed, so polling continues with
                    // the next pass.
                    ex.Log();
                }
                var dt = DateTime.UtcNow;
                dt = dt.AddMinutes(-1);
                var maxDt = dt.Ticks;
                var maxLastRecordsDt = lastEvents.IsEmpty()
                    ? 0
                    : lastEvents.Max(item => item.EVENT_TIME_UTC).Ticks;
                // The next start is the later of one minute ago and the newest boundary event. For
                // example, if now is 12:10:00 and the newest event is 12:09:30, the next pass
                // reads from 12:09:30; if it is 12:05:00, it reads from 12:09:00.
                importEventsFrom = new DateTime(Math.Max(maxDt, maxLastRecordsDt));
                lastEvents.ForEach(
                    item => MemoryCache.Default.Add(string.Concat(lenelRealtimeCacheKey, item.SERIALNUM), true, DateTimeOffset.Now + TimeSpan.FromMinutes(2)));
                lastEvents.Clear();
            });
        }


        /// <summary>
        /// Entry point for a one-off import. It stores the caller's managers, settings, canceler
        /// and progress callback in fields that the private methods read.
        /// </summary>
        public void ImportEvents(TimexUnitOfWork unitOfWork, EmployeesManager employeesManager, RegPointsManager registartionPointsManager,
            TimeZonesManager timeZonesManager, ServiceSettings serviceSettings, DateTime importEventsFrom, int countOfEventsPack, SDK.ExternalSystem.Interfaces.ICanceler importCanceler,
            Action<int> setProgressOperation)
        {
            empManager = employeesManager;
            regPointsManager = registartionPointsManager;
            tzManager = timeZonesManager;
            serviceSett = serviceSettings;
            canceler = importCanceler;
            setProgress = setProgressOperation;
            eventsPackCount = countOfEventsPack;

            ImportEvents(unitOfWork, importEventsFrom);
        }

        private void ImportEvents(TimexUnitOfWork unitOfWork, DateTime importEventsFrom)
        {
            // Collects ids that could not be resolved across all point groups. Duplicates are
            // removed only when logging.
            var missedEmps = new List<int>();
            var missedRegPoints = new List<string>();
            var missedTimeZones = new List<short>();
            try
            {
                canceler.ThrowIfCancellationRequested();

                // Registration points are processed in groups of 1000, each converted to a
                // dictionary keyed by point key.
                regPointsManager.GetAreaRegistrationPoints()
                    .Batch(1000)
                    .ForEach(item => { LoadAndSaveEvents(unitOfWork, importEventsFrom, item.ToDictionary(pair => pair.Key, pair => pair.Value), missedEmps, missedRegPoints, missedTimeZones); });
            }
            finally
            {
                // Runs in finally, so the missing-id lists are logged even when cancellation or an
                // error ends the import early. Each list is written distinct and sorted.
                if (missedEmps.Any())
                    TimexLog.Application.LogMessage(
                        $"Не сохраненны события, т.к. нет сотрудников с ID {string.Join(" ", missedEmps.Distinct().OrderBy(item => item))}");
                if (missedRegPoints.Any())
                    TimexLog.Application.LogMessage(
                        $"Не сохраненны события, т.к. нет дверей с ID {string.Join(" ", missedRegPoints.Distinct().OrderBy(item => item))}");
                if (missedTimeZones.Any())
                    TimexLog.Application.LogMessage(
                        $"Не сохраненны события, т.к. нет временных зон с ID {string.Join(" ", missedTimeZones.Distinct().OrderBy(item => item))}");
            }
        }

        /// <summary>
        /// Pages through events for one point group. Each page starts at the time of the last saved
        /// event, and paging stops once a reader call returns fewer than eventsPackCount events.
        /// </summary>
        private void LoadAndSaveEvents(TimexUnitOfWork unitOfWork, DateTime startSearchTime,
            IReadOnlyDictionary<string, TochkaRegistracii> pointsPack, ICollection<int> misedEmps, ICollection<string> misedRegPoints, ICollection<short> misedTimeZones)
        {
            var timeLoadFrom = startSearchTime;
            List<EventL> evs;
            do
            {
                canceler.ThrowIfCancellationRequested();

                evs = reader.GetEvents(eventsPackCount, timeLoadFrom, pointsPack.Select(item => item.Key));

                // An empty page jumps to the loop condition, which is false, ending the loop.
                if (!evs.Any())
                    continue;

                var integrationKey = IntegrationKeyXPO.FindOrCreate(unitOfWork, systemId);

                // Commits a possibly new integration key before events reference it.
                unitOfWork.CommitChangesWithConstraint();

                evs.Batch(500).ForEach(evsPack =>
                {
                    var evsL = evsPack.ToList();
                    evsL.ForEach(item =>
                    {
                        // Each reference check only records the id. The event is still passed to
                        // CreateEvents with the rest of the batch.
                        if (empManager.Find(item.EMPID) == null)
                            misedEmps.Add(item.EMPID);
                        var regPntKey = RegPointsManager.GetKey(item.MACHINE, item.DEVID);
                        if (pointsPack[regPntKey] == null)
                            misedRegPoints.Add(regPntKey);
                        if (tzManager.Find(item.TIMEZONE) == null)
                            misedTimeZones.Add(item.TIMEZONE);
                    });
                    CommonStatic.CreateEvents(unitOfWork, evsL, empManager, regPointsManager, tzManager, integrationKey, false);
                    // Advances both the persisted last-event time and the next page start after
                    // every 500-event batch. The next page therefore begins at the time of the
                    // last event saved. For example, 10000 returned then 3000 returned means two
                    // pages, and then the loop stops.
                    serviceSett.LastEventTimeUtc = timeLoadFrom = evsL.Last().EVENT_TIME_UTC;
                    setProgress(evsL.Count);
                    canceler.ThrowIfCancellationRequested();
                });
            } while (evs.Any() && evs.Count == eventsPackCount);
        }

        /// <summary>
        /// Picks the import start according to the mode, always moved back by seven days. LastDays
        /// with 3 gives today minus 10 days in UTC. In the default mode, a missing last event time
        /// falls back to the minimum Unix date.
        /// </summary>
        public static DateTime GetImportEventsFromDate(ServiceSettings serviceSettings, ImportSettings importSettings)
        {
            switch (importSettings.ImportEventsMode)
            {
                case ImportSettings.EImportEventsMode.BeginDate:
                    return importSettings.ImportEventsFrom.AddDays(-AdditionalImportEventsDays).ToUniversalTime();
                case ImportSettings.EImportEventsMode.LastDays:
                    return DateTime.Today.AddDays(-importSettings.ImportEventsOverLastDays - AdditionalImportEventsDays).ToUniversalTime();
                default:
                    return serviceSettings.LastEventTimeUtc?.AddDays(-AdditionalImportEventsDays) ?? SharedStatic.MinUnixDateTime;
            }
        }

        public void RemoveWorktimeEventsFromDate(TimexUnitOfWork unitOfWork, DateTime fromDateTime)
        {
            var integrKey = IntegrationKeyXPO.FindOrCreate(unitOfWork, systemId);
            unitOfWork.CommitChangesWithConstraint();

            // Adds back the seven-day margin, so a date taken from GetImportEventsFromDate maps
            // back to the intended boundary.
            var remDt = fromDateTime.AddDays(AdditionalImportEventsDays);
            // The same deletion is repeated for each event type this import creates, scoped to
            // this system's integration key and the shifted date.
            ImportEventsHelper.DeleteEvents<DostupRazreshenEvent1XPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<DostupRazreshenEmergencyCodeEventXPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<WorktimeEvent2XPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<VhodVOblastEvent1XPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<NeverniyUrovenDoostupaEvent1XPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<IstekSrokDeystviyaEventXPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<NevernayaVremennayaZonaEvent1XPO>(unitOfWork, integrKey, remDt);
            ImportEventsHelper.DeleteEvents<NeizvestniyIdentificatorEvent1XPO>(unitOfWork, integrKey, remDt);
        }
    }
}
