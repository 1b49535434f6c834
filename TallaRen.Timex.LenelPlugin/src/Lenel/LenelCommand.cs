/*
 * Runs a one-off import from a Lenel database into the product's database within one audited unit
 * of work. Execute builds the reader and one manager per kind of object, then sums the row counts
 * of the chosen parts into total. It runs the chosen parts in link order; each checks for
 * cancellation first and afterwards adds its row count to done, so progress climbs toward 100.
 * Employees and photos are read in fixed-size packs, while events go to EventsImportCommand, which
 * reports through the same counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LevelDB;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Managers;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    /// <summary>
    /// The manual import: the parts the import settings choose, in the order their links need (posts,
    /// companies and departments before the employees, their photos, registration points and time
    /// zones before the events), reporting progress over all the rows to read.
    /// </summary>
    internal sealed class LenelCommand
    {
        /// <summary>
        /// A pack shorter than this ends the employee loop.
        /// </summary>
        private const int EmployeesPackCount = 1000;
        private const int PhotosPackCount = 100;

        /// <summary>
        /// Set at the start of Execute. Step, Report and the pack loops all read it, so none of
        /// them can run before Execute sets it.
        /// </summary>
        private ILifetimeInfo lifetime;
        private int done;
        /// <summary>
        /// The sum of the row counts of the chosen parts. Photos are not included in it.
        /// </summary>
        private int total;

        public void Execute(string connectionString, string systemId, ImportSettings importSettings, ElementSettings settings,
            ServiceSettings serviceSettings, ILifetimeInfo lifetimeInfo)
        {
            lifetime = lifetimeInfo;
            var reader = new LinqReader(connectionString, settings.CompanyFieldName, settings.CompanyRemoteFieldName, importSettings);
            using (var uow = TimexUnitOfWork.CreateAuditTimexUnitOfWork("Lenel"))
            {
                var posts = new PostsManager(uow, reader, systemId);
                var companies = new CompaniesManager(uow, reader, systemId);
                var departments = new DepartmentsManager(uow, reader, systemId, companies, settings.Hierarchy);
                var employees = new EmployeesManager(uow, reader, systemId, posts, companies, departments, importSettings);
                var regPoints = new RegPointsManager(uow, reader, systemId);
                var timeZones = new TimeZonesManager(uow, reader, systemId);
                var eventsFrom = EventsImportCommand.GetImportEventsFromDate(serviceSettings, importSettings);

                // Counted before anything is imported, so each part's share of progress is its row
                // count over this sum. For example, 200 posts and 800 employees make a total of
                // 1000, and finishing the posts reports 20.
                total = (importSettings.ImportPosts ? posts.LenelObjectsCount : 0)
                        + (importSettings.ImportCompanies ? companies.LenelObjectsCount : 0)
                        + (importSettings.ImportDepartments ? departments.LenelObjectsCount : 0)
                        + (importSettings.ImportEmployees ? employees.LenelObjectsCount : 0)
                        + (importSettings.ImportRegistrationPoints ? regPoints.LenelObjectsCount + timeZones.LenelObjectsCount : 0)
                        + (importSettings.ImportEvents ? reader.GetEventsCount(eventsFrom) : 0);

                if (importSettings.ImportPosts)
                    Step(() => posts.Import(posts.GetPostsForUpdate(null)), posts.LenelObjectsCount);
                if (importSettings.ImportCompanies)
                    Step(() => companies.Import(companies.GetCompaniesForUpdate()), companies.LenelObjectsCount);
                if (importSettings.ImportDepartments)
                    Step(() => departments.Import(departments.GetDepartmentsForImport(LinqReader.DepartmentKind.Department, null)), departments.LenelObjectsCount);
                if (importSettings.ImportEmployees)
                    ImportEmployees(reader, employees, settings);
                if (importSettings.ImportPhotos)
                    ImportPhotos(uow, reader, employees, importSettings, systemId);
                if (importSettings.ImportRegistrationPoints)
                {
                    Step(() => regPoints.Import(regPoints.GetRegPointsForUpdate()), regPoints.LenelObjectsCount);
                    Step(() => timeZones.Import(timeZones.GetTimeZonesForUpdate()), timeZones.LenelObjectsCount);
                }

                if (importSettings.ImportEvents)
                {
                    var command = new EventsImportCommand(connectionString, systemId);
                    // Runs before ImportEvents in the same unit of work, with the same eventsFrom
                    // date.
                    command.RemoveWorktimeEventsFromDate(uow, eventsFrom);
                    // Report is passed as the callback, so the events' progress adds to the same
                    // done counter that the earlier steps filled.
                    command.ImportEvents(uow, employees, regPoints, timeZones, serviceSettings, eventsFrom, settings.EventsPackCount, lifetime.Canceler, Report);
                }
            }

            // Reached only when nothing was cancelled or threw, after the unit of work is
            // disposed. It ends the bar at 100 even when the counts fell short, for example when
            // no part was chosen and Report never ran.
            lifetime.Progress?.Report(100);
        }

        /// <summary>
        /// Reads the employees a pack at a time (each pack after the last id of the one before) and
        /// imports them with their active badges.
        /// </summary>
        private void ImportEmployees(LinqReader reader, EmployeesManager employees, ElementSettings settings)
        {
            // All badges are read once up front and matched against every pack.
            var cards = reader.GetCards().ToList();
            var lastId = 0;
            List<Classes.EmpL> pack;
            do
            {
                lifetime.Canceler.ThrowIfCancellationRequested();
                pack = reader.GetEmployees(EmployeesPackCount, lastId);
                employees.Import(EmployeesManager.WithCards(pack, cards), settings);
                // The next pack starts after the highest id seen. DefaultIfEmpty keeps lastId when
                // the pack is empty, where Max would otherwise throw.
                lastId = pack.Select(item => item.ID).DefaultIfEmpty(lastId).Max();
                Report(pack.Count);
            } while (pack.Count == EmployeesPackCount);
        }

        /// <summary>
        /// The photos of this system's employees, through the cache of the photos set before.
        /// </summary>
        private void ImportPhotos(TimexUnitOfWork uow, LinqReader reader, EmployeesManager employees, ImportSettings importSettings, string systemId)
        {
            // These are the ids of every employee of this system in the product's database, not
            // only those imported in this run.
            var ids = new XPCollection<EmployerXPO>(uow, new BinaryOperator(nameof(EmployerXPO.ExternalSystemID), systemId))
                .Select(item => item.IntegrationID).ToList();
            // The cache is opened once for all packs and created if missing. It is closed when the
            // loop ends or throws.
            using (var cache = new DB(CommonStatic.GetCacheDBPath(), new Options { CreateIfMissing = true }))
                for (var index = 0; index < ids.Count; index += PhotosPackCount)
                {
                    // Cancellation is checked before each pack of photos, for example at indexes
                    // 0, 100 and 200 for 250 ids, whose packs hold 100, 100 and 50.
                    lifetime.Canceler.ThrowIfCancellationRequested();
                    CommonStatic.UpdatePhotos(uow, employees, importSettings, reader.GetPhotos(ids.Skip(index).Take(PhotosPackCount)), cache);
                }
        }

        private void Step(Action action, int count)
        {
            // This check comes before the step starts, so cancellation takes effect between steps.
            lifetime.Canceler.ThrowIfCancellationRequested();
            action();
            Report(count);
        }

        private void Report(int count)
        {
            done += count;
            // Progress is an integer percent capped at 100; for example, done 333 of a total of
            // 1000 gives 33. A total of 0 reports 100 at once.
            lifetime.Progress?.Report(total == 0 ? 100 : Math.Min(100, done * 100 / total));
        }
    }
}
