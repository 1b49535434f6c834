/*
 * Exercises the employee record against the process-wide in-memory XPO store. Most tests build
 * objects in one UnitOfWork, commit, then reload them by Oid in a fresh UnitOfWork, so the
 * assertions see what was persisted rather than what is cached in the session. The store is
 * emptied before every test, and the shared collection keeps these tests from overlapping, so the
 * Single() lookups and empty-collection checks stay valid. The last test binds the store to a
 * temporary file. It writes through one unit of work while reading through another, then reopens
 * the file to see what survived a delete.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// The employee record on the XPO store: defaults of a new record, derived values, area and
    /// worktime state, and the record shared between units of work and runs.
    /// </summary>
    [Collection("DataStore")]
    public class EmployeeTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so this reset clears whatever an earlier
        /// fact committed.
        /// </summary>
        public EmployeeTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void NewEmployeeGetsItsSlotsOwnedObjectsIdAndTheDefaultBadgeLayout()
        {
            int oid;
            using (var uow = new UnitOfWork())
            {
                // A non-default layout is created first, so the check below proves the new
                // employee takes the one flagged IsDefault rather than simply the first layout in
                // the session.
                new BadgeLayoutXPO(uow);
                var layout = new BadgeLayoutXPO(uow) { IsDefault = true };
                var employee = new EmployerXPO(uow);

                Assert.Same(layout, employee.BadgeLayout);
                Assert.True(Guid.TryParse(employee.ID, out _));
                Assert.Equal(Gender.None, employee.Gender);
                Assert.Equal(new DateTime(), employee.TimeForUpdate);
                // Every owned sub-object is expected to exist as soon as the employee is
                // constructed, before any commit.
                Assert.All(new object[] { employee.Vehicle, employee.HirschProps, employee.SagemProps, employee.Passport, employee.DriverLicense,
                    employee.FaceTemplate, employee.Status, employee.EmployerPhoto, employee.CustomPicture }, Assert.NotNull);
                Assert.False(employee.HasFaceTemplate);
                uow.CommitChanges();
                // The Oid is read after the commit and used as the key to load the record in the
                // second unit of work.
                oid = employee.Oid;
            }

            using (var uow = new UnitOfWork())
            {
                var employee = uow.GetObjectByKey<EmployerXPO>(oid);
                // Twenty fingerprint slots are expected after reload: ZK9 indexes 0 to 9, then
                // ZK10 indexes 0 to 9. Sorting the (type, index) tuples makes the check
                // independent of creation order.
                Assert.Equal(Enumerable.Range(0, 10).Select(index => (FingerPrintType.ZK9, index)).Concat(Enumerable.Range(0, 10).Select(index => (FingerPrintType.ZK10, index))),
                    employee.FingerPrints.Select(item => (item.AlgoVersion, item.Index)).OrderBy(item => item));
                Assert.Equal(Enumerable.Range(0, 10), employee.VeinsTemplates.Select(item => item.Index).OrderBy(item => item));
                // The slots exist but hold no data, and the flag still reads false.
                Assert.False(employee.HasAnyFingerPrints);
                Assert.NotNull(employee.Passport);
                Assert.True(employee.BadgeLayout.IsDefault);
            }
        }

        [Fact]
        public void DerivesNamesCardCodesAndTheCurrentSchedule()
        {
            using (var uow = new UnitOfWork())
            {
                // CardNumber 65541 is 1 * 65536 + 5, which is where the SiteCode of 1 and the
                // CardCode of 5 asserted below come from.
                var employee = new EmployerXPO(uow) { LastName = "Ivanov", Name = "Petr", MidName = "Sergeevich", CardNumber = 65541 };
                Assert.Equal("Ivanov Petr Sergeevich", employee.FIO);
                Assert.Equal("Ivanov P.S.", employee.FamiliyaPlusIniciali);
                Assert.Equal((ulong?) 1, employee.SiteCode);
                Assert.Equal((ulong?) 5, employee.CardCode);
                // With a null last name and an empty middle name, ToString falls back to the first
                // name alone, and the short form keeps only the first initial.
                employee.LastName = null;
                employee.MidName = "";
                Assert.Equal("Petr", employee.ToString());
                Assert.Equal("P.", employee.FamiliyaPlusIniciali);

                Assert.Null(employee.CurrentGrafik);
                // The three dated schedules start 30 days ago, 60 days ago and tomorrow, and the
                // future one is added first. The expected current schedule is the latest one that
                // has already begun, here the one from 30 days ago, whatever the insertion order.
                var past = new GrafikSDatoyNachalaXPO(uow) { BeginningDate = DateTime.Today.AddDays(-30), Grafik = new GrafikRabotiXPO(uow) };
                var older = new GrafikSDatoyNachalaXPO(uow) { BeginningDate = DateTime.Today.AddDays(-60) };
                var future = new GrafikSDatoyNachalaXPO(uow) { BeginningDate = DateTime.Today.AddDays(1) };
                employee.GrafikiSDatoyNachala.AddRange(new[] { future, past, older });
                Assert.Same(past, employee.CurrentGrafik);
                Assert.True(employee.IsCurrentGrafikExists);
                // Adding to GrafikiSDatoyNachala sets each entry's Employer back-reference.
                Assert.Same(employee, future.Employer);
            }
        }

        [Fact]
        public void ChangingTheCompanyDropsADepartmentOfAnotherCompany()
        {
            using (var uow = new UnitOfWork())
            {
                var first = new CompanyXPO(uow);
                var second = new CompanyXPO(uow);
                // The department belongs to the first company.
                var employee = new EmployerXPO(uow) { Company = first, Otdel = new DepartmentXPO(uow) { Company = first } };

                // Assigning the same company again keeps the department. Switching to the second
                // company clears it, because the department's Company no longer matches.
                employee.Company = first;
                Assert.NotNull(employee.Otdel);
                employee.Company = second;
                Assert.Null(employee.Otdel);
            }
        }

        [Fact]
        public void AreaAndWorktimeStateOnlyMoveForwardInTime()
        {
            var start = new DateTime(2021, 5, 3, 8, 0, 0, DateTimeKind.Utc);
            int oid;
            using (var uow = new UnitOfWork())
            {
                var employee = new EmployerXPO(uow);
                var hall = new OblastXPO(uow) { Name = "Hall" };
                var office = new OblastXPO(uow) { Name = "Office" };
                // The office entry happens at start + 1h, while its source-clock time is start +
                // 4h. The reload below checks that this source-clock time is what lands in the
                // local field.
                var entry = new VhodVOblastEvent1XPO(uow) { Employer = employee, Oblast = office, TimeUTC = start.AddHours(1), TimeSource = start.AddHours(4) };
                var enter = new WorktimeEvent2XPO(uow) { Employer = employee, EventType = WorktimeEvent2XPO.EEventType.Enter, TimeUTC = start, TimeSource = start.AddHours(3) };

                // Order matters here. The office entry at +1h is applied first. The hall entry at
                // start is older, so it is ignored. The hall entry at exactly +1h is also ignored,
                // so a tie keeps the current area.
                employee.UpdateOblastIfNeed(entry);
                employee.UpdateOblastIfNeed(new VhodVOblastEvent1XPO(uow) { Oblast = hall, TimeUTC = start });
                employee.UpdateOblastIfNeed(new VhodVOblastEvent1XPO(uow) { Oblast = hall, TimeUTC = start.AddHours(1) });
                // The Enter event at start is taken. The Timestamp event at +2h is later, yet it
                // changes neither the type nor the time. The Exit event at start - 1 minute is
                // older, so it is ignored.
                employee.UpdateWorktimeTypeIfNeed(enter);
                employee.UpdateWorktimeTypeIfNeed(new WorktimeEvent2XPO(uow) { EventType = WorktimeEvent2XPO.EEventType.Timestamp, TimeUTC = start.AddHours(2) });
                employee.UpdateWorktimeTypeIfNeed(new WorktimeEvent2XPO(uow) { EventType = WorktimeEvent2XPO.EEventType.Exit, TimeUTC = start.AddMinutes(-1) });

                Assert.Same(office, employee.Oblast);
                Assert.Equal(start.AddHours(1), employee.TimeLastVhodVOblastEventUTC);
                Assert.Equal(WorktimeEvent2XPO.EEventType.Enter, employee.WorktimeType);
                Assert.Equal(start, employee.TimeLastWorktimeEventUTC);
                uow.CommitChanges();
                oid = employee.Oid;
            }

            using (var uow = new UnitOfWork())
            {
                var employee = uow.GetObjectByKey<EmployerXPO>(oid);
                Assert.Equal("Office", employee.Oblast.Name);
                // The reloaded local times are the TimeSource values of the events that were
                // accepted: +4h for the area and +3h for the worktime.
                Assert.Equal(start.AddHours(4), employee.TimeLastVhodVOblastEventLocal);
                Assert.Equal(start.AddHours(3), employee.TimeLastWorktimeEventLocal);
                // This Exit at +9h is newer, so it replaces Enter. It sets no TimeSource, and the
                // stored local time is asserted to be null.
                employee.UpdateWorktimeTypeIfNeed(new WorktimeEvent2XPO(uow) { EventType = WorktimeEvent2XPO.EEventType.Exit, TimeUTC = start.AddHours(9) });
                Assert.Equal(WorktimeEvent2XPO.EEventType.Exit, employee.WorktimeType);
                Assert.Null(employee.TimeLastWorktimeEventLocal);
            }
        }

        [Fact]
        public void TheRecordIsSharedByUnitsOfWorkAfterCommitAndKeptInTheStoreFile()
        {
            // A fresh Guid in the name keeps each run's file separate. The finally block deletes
            // it.
            var file = Path.Combine(Path.GetTempPath(), $"timex-store-{Guid.NewGuid():N}.bin");
            try
            {
                InMemoryDataStore.Default.Open(file);
                using (var writer = new UnitOfWork())
                using (var reader = new UnitOfWork())
                {
                    var employee = new EmployerXPO(writer) { LastName = "Petrova" };
                    // Until the writer commits, the reader sees the new object neither by key nor
                    // in a collection query.
                    Assert.Null(reader.GetObjectByKey<EmployerXPO>(employee.Oid));
                    Assert.Empty(new XPCollection<EmployerXPO>(reader));
                    writer.CommitChanges();
                    // Once committed, the record is visible to the other unit of work.
                    Assert.Equal("Petrova", new XPCollection<EmployerXPO>(reader).Single().LastName);

                    // These changes come after the commit. The rollback returns the name to its
                    // committed value and drops the uncommitted access level.
                    employee.LastName = "Sidorova";
                    employee.AccessLevels.Add(new UrovenDostupaXPO(writer));
                    writer.RollbackTransaction();
                    Assert.Equal("Petrova", employee.LastName);
                    Assert.Empty(employee.AccessLevels);

                    // After the delete is committed, a default collection in the reader no longer
                    // returns the record.
                    employee.Delete();
                    writer.CommitChanges();
                    Assert.Empty(new XPCollection<EmployerXPO>(reader));
                }

                // Resetting and reopening the file reloads the store from disk. SelectDeleted then
                // shows the record is still kept, flagged deleted, with its last committed name.
                // Its owned passport is flagged deleted as well.
                InMemoryDataStore.Default.Reset();
                InMemoryDataStore.Default.Open(file);
                using (var uow = new UnitOfWork())
                {
                    var kept = new XPCollection<EmployerXPO>(uow) { SelectDeleted = true }.Single();
                    Assert.True(kept.IsDeleted);
                    Assert.Equal("Petrova", kept.LastName);
                    Assert.True(kept.Passport.IsDeleted);
                }
            }
            finally
            {
                // The reset sits in finally, so later tests in the collection start without the
                // file bound even when an assertion failed.
                InMemoryDataStore.Default.Reset();
                File.Delete(file);
            }
        }
    }
}
