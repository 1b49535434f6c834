/*
 * Keeps Timex in step with a Lenel database in real time. Start opens the local cache, restores
 * the last change-tracking version, and builds the reader and managers on one EventLoopScheduler
 * thread. It then runs an initial import and blocks until the token is cancelled or the canceler
 * throws. Changes arrive through a SqlDependency on the Notifier's notification batch; each
 * notification queues ReadData on the scheduler and registers a new dependency. ReadData asks for
 * rows changed since the stored version, groups their ids by DataType, hands them to the managers
 * and saves the highest version seen.
 */
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Hash;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.LenelPlugin.Lenel.Managers;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Xpo;
using LevelDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed class RealtimeImport
    {
        /// <summary>
        /// LevelDB store that holds the last processed version and is passed to photo updates. It
        /// is opened in Start and disposed in Start's cleanup.
        /// </summary>
        private DB cacheDatabase;
        private CancellationTokenSource cancellationTokenSource;
        private CompaniesManager companyManager;
        private string connectionString;
        private DepartmentsManager departmentManager;
        private SqlDependency dependency;
        private EmployeesManager empManager;
        private ImportSettings importSettings;
        private IntegrationKeyXPO integrKey;
        /// <summary>
        /// Change-tracking version up to which changes have been imported.
        /// </summary>
        private long lastChangedVersion;
        /// <summary>
        /// Cache key for the version, made per system by appending the system identifier.
        /// </summary>
        private string lastChangedVersionKey;
        private Notifier notifier;
        private PostsManager postManager;
        private LinqReader reader;
        private RegPointsManager regPointManager;
        /// <summary>
        /// Single thread on which the unit of work, the managers and ReadData run.
        /// </summary>
        private EventLoopScheduler scheduler;

        private ElementSettings settings;
        private string systemId;

        private TimexUnitOfWork timexUnitOfWork;
        private TimeZonesManager timeZoneManager;

        public void Start(string connection, string systemIdentifier, ElementSettings elementSettings, ICanceler importCanceler)
        {
            cacheDatabase = new DB(CommonStatic.GetCacheDBPath(), new Options { CreateIfMissing = true });
            lastChangedVersionKey = "LenelLastChangedVersionKey" + systemIdentifier;
            // If the key is missing or its text is not a number, TryParse leaves 0, so reading
            // starts from version 0.
            long.TryParse(cacheDatabase.Get(lastChangedVersionKey), out lastChangedVersion);

            systemId = systemIdentifier;
            settings = elementSettings;
            connectionString = connection;

            cancellationTokenSource = new CancellationTokenSource();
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

            scheduler = new EventLoopScheduler();
            // Observable.Using creates the audit unit of work on subscription and disposes it when
            // the subscription ends. SubscribeOn runs that factory, including the manager setup
            // and the first Import, on the scheduler thread. The one-second Interval only keeps
            // the subscription alive and its ticks are ignored. Subscribing with the token ends
            // the subscription, and with it the unit of work, once the token is cancelled.
            Observable.Using(() => TimexUnitOfWork.CreateAuditTimexUnitOfWork("Lenel"),
                    uow =>
                    {
                        timexUnitOfWork = uow;
                        // Managers are built in dependency order: departments take the company
                        // manager, and employees take the post, company and department managers.
                        postManager = new PostsManager(timexUnitOfWork, reader, systemIdentifier);
                        companyManager = new CompaniesManager(timexUnitOfWork, reader, systemIdentifier);
                        departmentManager = new DepartmentsManager(timexUnitOfWork, reader, systemIdentifier, companyManager, settings.Hierarchy);
                        empManager = new EmployeesManager(timexUnitOfWork, reader, systemIdentifier, postManager, companyManager, departmentManager, importSettings);
                        regPointManager = new RegPointsManager(timexUnitOfWork, reader, systemId);
                        timeZoneManager = new TimeZonesManager(timexUnitOfWork, reader, systemId);

                        Import();

                        return Observable.Interval(TimeSpan.FromSeconds(1));
                    }).SubscribeOn(scheduler)
                .Subscribe(cancellationTokenSource.Token);

            try
            {
                // Polls every 100 ms. The loop ends when the token is cancelled by a failed
                // notification or registration, or when the canceler throws, which is logged
                // below.
                while (!cancellationTokenSource.Token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(100)))
                {
                    importCanceler.ThrowIfCancellationRequested(500);
                }
            }
            catch (Exception exception)
            {
                exception.Log();
            }
            finally
            {
                // Cleanup is passed to scheduler.Wait, as the cancellations in OnChange and
                // StartNotification are. Cancelling the token ends the Using subscription and the
                // observer subscriptions. A failing SqlDependency.Stop is only logged, so the
                // handler is still detached and the scheduler still disposed.
                scheduler.Wait(() =>
                {
                    cacheDatabase.Dispose();
                    cancellationTokenSource.Cancel();
                    cancellationTokenSource.Dispose();
                    try
                    {
                        SqlDependency.Stop(connectionString);
                    }
                    catch (Exception exception)
                    {
                        exception.Log();
                    }

                    if (dependency != null)
                    {
                        dependency.OnChange -= OnChange;
                    }

                    scheduler.Dispose();
                });
            }
        }

        private void Import()
        {
            try
            {
                // SqlDependency needs a started listener for this connection string before a
                // dependency is created. If starting fails, Import returns with no subscriptions
                // and no data read, and Start waits until the canceler throws.
                SqlDependency.Start(connectionString);
            }
            catch (Exception exception)
            {
                exception.Log();
                return;
            }

            // ObserveOn moves each Timex-side notification onto the scheduler thread, where the
            // unit of work is used. Each of these subscriptions ends with the token.
            ENotificationType.Employees.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerEmployees.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            ENotificationType.WorkingAreas.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerWorkingAreas.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            ENotificationType.Schedules.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerGrafikRaboti.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            ENotificationType.Departments.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerDepartments.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            // Post notifications reload the posts manager instead of a controller.
            ENotificationType.Posts.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { postManager.Reload(); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            ENotificationType.AccessLevels.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerUrovniDostupa.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);
            ENotificationType.RegistrationPoints.GetObserver()
                .ObserveOn(scheduler)
                .Subscribe(item => { timexUnitOfWork.ControllerRegistrationPoints.ReloadOrAdd(item.ToList()); },
                    exception => exception.Log(), cancellationTokenSource.Token);

            // The integration key for this system is found or created and committed before events
            // are created with it.
            integrKey = IntegrationKeyXPO.FindOrCreate(timexUnitOfWork, systemId);
            timexUnitOfWork.CommitChangesWithConstraint();

            notifier = new Notifier(settings);
            // Initial catch-up read. Passing false as isRealtime flows on to CreateEvents.
            ReadData(false);
            StartNotification();
        }

        /// <summary>
        /// Registers a one-shot query notification: a SqlDependency is bound to the command, and
        /// the notification batch is executed so that SQL Server records the subscription. OnChange
        /// calls this method again after each notification. Being async void, it is not awaited by
        /// callers. On failure the error is logged and the token is cancelled, which ends Start's
        /// wait loop.
        /// </summary>
        private async void StartNotification()
        {
            var connection = new SqlConnection(connectionString);
            var command = new SqlCommand
            {
                Connection = connection,
                CommandType = CommandType.Text,
                CommandText = notifier.GetNotificationQuery(),
                Notification = null
            };

            dependency = new SqlDependency(command);
            dependency.OnChange += OnChange;
            try
            {
                await command.Connection.OpenAsync(cancellationTokenSource.Token);
                await command.ExecuteReaderAsync(CommandBehavior.CloseConnection, cancellationTokenSource.Token);
            }
            catch (Exception exception)
            {
                exception.Log();
                scheduler.Wait(() => cancellationTokenSource.Cancel());
            }
            command.Dispose();
            connection.Dispose();
        }

        /// <summary>
        /// SqlDependency raises OnChange on its own thread, which is why the work is sent to the
        /// scheduler.
        /// </summary>
        private void OnChange(object sender, SqlNotificationEventArgs e)
        {
            // Only inserts and updates trigger a read; errors and subscription failures cancel the
            // import through the token, other info values are only logged and the subscription is
            // renewed.
            if (e.Info.IsAny(SqlNotificationInfo.Insert, SqlNotificationInfo.Update))
            {
                // Queued on the single scheduler thread, so ReadData runs one at a time with the
                // other unit-of-work work.
                scheduler.Schedule(() => { ReadData(); });
            }
            else if (e.Type == SqlNotificationType.Subscribe || e.Info == SqlNotificationInfo.Error)
            {
                TimexLog.Application.LogWarning($"Notification failed: Info={e.Info} Source={e.Source} Type={e.Type}");
                scheduler.Wait(() => cancellationTokenSource.Cancel());
                return;
            }
            else
            {
                TimexLog.Application.LogWarning($"Unhandled notification: Info={e.Info} Source={e.Source} Type={e.Type}");
            }

            // A dependency fires only once, so a new one is registered to catch the next change.
            StartNotification();
        }

        /// <summary>
        /// ReadData fills changedIds with a set for every DataType value, so the lookup finds a key
        /// for any defined type. The method returns a list copy of that set.
        /// </summary>
        private static List<string> GetIds(IReadOnlyDictionary<int, HashSet<string>> changedIds, DataType type)
        {
            return changedIds[(int)type].ToList();
        }

        /// <summary>
        /// Reads the changes made since lastChangedVersion, imports them and advances the version.
        /// isRealtime is false only for the first call, from Import.
        /// </summary>
        private void ReadData(bool isRealtime = true)
        {
            var connection = new SqlConnection(connectionString);
            var command = new SqlCommand
            {
                Connection = connection,
                CommandType = CommandType.Text,
                CommandText = notifier.GetDataQuery(lastChangedVersion),
                Notification = null
            };

            try
            {
                command.Connection.Open();
                var dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);

                // One empty set per DataType value, keyed by its int code so that rows can be
                // bucketed by column 0. The sets keep a single copy of an id reported by several
                // tables or versions.
                var changedIds = Enum.GetValues(typeof(DataType)).OfType<DataType>().ToDictionary(item => (int)item, value => new HashSet<string>());

                // Tracks the highest SYS_CHANGE_VERSION; for example, a stored 100 with rows at
                // 104 and 110 gives 110.
                long newVersion = lastChangedVersion;
                while (dataReader.Read())
                {
                    var type = dataReader.GetFieldValue<int>(0);
                    long version = dataReader.GetFieldValue<long>(1);
                    if (version > newVersion)
                    {
                        newVersion = version;
                    }
                    var id = dataReader.GetFieldValue<string>(2);

                    // A type code with no DataType entry throws here; the catch logs it and the
                    // version is not advanced.
                    changedIds[type].Add(id);
                }
                dataReader.Dispose();

                // With no changed rows, the version to save is reset to 0, so the next query
                // starts from version 0.
                if (changedIds.Values.All(item => item.IsEmpty()))
                {
                    TimexLog.Application.LogWarning($"No changes found!!! LastChangedVersion = {lastChangedVersion}");
                    newVersion = 0;
                }

                // Departments for the changed employees are imported before the employees
                // themselves. All cards are read on every call and passed along with the ids.
                departmentManager.Import(departmentManager.GetDepartmentsForImport(LinqReader.DepartmentKind.DepartmentsForEmps, GetIds(changedIds, DataType.Employee)));
                empManager.Import(empManager.GetEmployeesForUpdate(
                        GetIds(changedIds, DataType.Employee),
                        reader.GetCards().ToList()), settings);
                departmentManager.Import(departmentManager.GetDepartmentsForImport(LinqReader.DepartmentKind.Department, GetIds(changedIds, DataType.Department)));
                departmentManager.Import(departmentManager.GetDepartmentsForImport(LinqReader.DepartmentKind.Division, GetIds(changedIds, DataType.Division)));
                postManager.Import(postManager.GetPostsForUpdate(GetIds(changedIds, DataType.Post)));
                companyManager.Import(companyManager.GetCompaniesForUpdate(GetIds(changedIds, DataType.Company)));
                regPointManager.Import(regPointManager.GetRegPointsForUpdate(GetIds(changedIds, DataType.RegPoint)));

                // Time zones have no per-id update, so any TimeZone change re-imports the full
                // set.
                if (GetIds(changedIds, DataType.TimeZone).Any())
                {
                    timeZoneManager.Import(timeZoneManager.GetTimeZonesForUpdate());
                }

                // Events and photos are read by the changed ids; photo updates also use the
                // LevelDB cache.
                CommonStatic.CreateEvents(timexUnitOfWork, reader.GetEvents(GetIds(changedIds, DataType.Event)), empManager, regPointManager, timeZoneManager, integrKey, isRealtime);
                CommonStatic.UpdatePhotos(timexUnitOfWork, empManager, importSettings, reader.GetPhotos(GetIds(changedIds, DataType.Image)), cacheDatabase);

                // The version is saved only after every import step succeeds; an exception skips
                // this line, so the cached version is not advanced. The in-memory value is
                // advanced together with it.
                lastChangedVersion = newVersion;
                cacheDatabase.Put(lastChangedVersionKey, lastChangedVersion.ToString());
            }
            catch (Exception exception)
            {
                exception.Log();
            }
            finally
            {
                // Runs on every path, including a failed open or read.
                command.Dispose();
                connection.Dispose();
            }
        }
    }
}
