/*
 * Checks commits of the product's unit of work against the in-memory data store, which the
 * constructor empties before each test. A commit stamps changed objects with server time and
 * raises a notification for their kind carrying the changed oids. Controllers and repositories
 * that subscribe to those notifications reload the ids they receive. The constraint commit drops
 * external system events that repeat a stored one or an earlier one in the same batch, and still
 * saves the rest of that batch. The DataStore collection keeps xUnit from running these tests in
 * parallel with other classes that share the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.Common
{
    /// <summary>
    /// Commits of the product's unit of work: stamping, notifications, audit, and what follows them.
    /// </summary>
    [Collection("DataStore")]
    public class TimexUnitOfWorkTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset gives each test an empty
        /// store; without it, the Single() calls below would also see rows left by earlier tests.
        /// </summary>
        public TimexUnitOfWorkTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void CommitStampsWithServerTimeNotifiesTheKindAndAuditsTheUser()
        {
            // Each notification's ids are copied into an array, so every entry keeps the ids
            // exactly as they were at that notification.
            var notified = new List<int[]>();
            using (ENotificationType.Employees.GetObserver().Subscribe(ids => notified.Add(ids.ToArray())))
            {
                int oid;
                TimexUnitOfWork.RunWithAuditUow("auditor", uow =>
                {
                    // The server clock is read before the object is created and again after the
                    // commit, so the stamp is checked to fall between two readings of that same
                    // clock.
                    var before = uow.GetServerUTC();
                    var employee = uow.ControllerEmployees.Create();
                    employee.Name = "Ivan";
                    uow.CommitChangesWithConstraint();
                    oid = employee.Oid;
                    Assert.InRange(employee.TimeForUpdate, before, uow.GetServerUTC());
                    // The assertion runs straight after the commit, so the notification must
                    // already have arrived, once, carrying only the new object's oid.
                    Assert.Equal(new[] { oid }, notified.Single());
                });

                // A second unit of work finds the committed object through its own controller,
                // which shows that the first commit reached the store.
                using (var other = new TimexUnitOfWork())
                {
                    var employee = other.ControllerEmployees.Collection.Single();
                    other.ControllerUrovniDostupa.Collection.Add(new UrovenDostupaXPO(other));
                    other.CommitChangesWithConstraint();
                    // Committing an object of another kind raises no employee notification, so the
                    // list still holds one entry.
                    Assert.Single(notified);
                    employee.Delete();
                    other.CommitChangesWithConstraint();
                    // A delete notifies too, and carries the deleted object's oid.
                    Assert.Equal(employee.Oid, notified.Last().Single());
                }
            }
        }

        [Fact]
        public void CommitWithConstraintLeavesOutTheEventsStoredAlreadyAndStoresTheRest()
        {
            // The time has whole seconds, so the HH:mm:ss text compared below holds all of it.
            var time = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            using (var uow = new TimexUnitOfWork())
            {
                // The source object is created in the same commit, so the next unit of work can
                // find it as the only stored source.
                new ExternalSystemEventXPO(uow) { Source = new ExternalSystemObjectXPO(uow) { ID = "door" }, ID = "1", TimeUTC = time };
                uow.CommitChangesWithConstraint();
            }

            using (var uow = new TimexUnitOfWork())
            {
                var door = uow.ControllerExternalSystemObjects.Collection.Single();
                // Of these four events, the first repeats the stored one and the third repeats the
                // second. The last has a taken ID but a time one second later, so it counts as
                // new.
                new ExternalSystemEventXPO(uow) { Source = door, ID = "1", TimeUTC = time };
                new ExternalSystemEventXPO(uow) { Source = door, ID = "2", TimeUTC = time };
                new ExternalSystemEventXPO(uow) { Source = door, ID = "2", TimeUTC = time };
                new ExternalSystemEventXPO(uow) { Source = door, ID = "1", TimeUTC = time.AddSeconds(1) };
                // An object of another kind in the same batch shows that dropping duplicates does
                // not cancel the rest of the commit.
                uow.ControllerEmployees.Create().Name = "Anna";
                uow.CommitChangesWithConstraint();
            }

            using (var uow = new TimexUnitOfWork())
            {
                // Three rows instead of five: the event stored earlier, then the two new ones, in
                // creation order by Oid.
                Assert.Equal(new[] { "1 03:04:05", "2 03:04:05", "1 03:04:06" },
                    new XPCollection<ExternalSystemEventXPO>(uow).OrderBy(item => item.Oid).Select(item => $"{item.ID} {item.TimeUTC:HH:mm:ss}"));
                Assert.Equal("Anna", uow.ControllerEmployees.Collection.Single().Name);
            }
        }

        [Fact]
        public void ControllerFollowsNotifiedChanges()
        {
            // Each employee notification makes the reader's controller reload or add the notified
            // ids. It works with whatever ids arrive: new, changed or deleted.
            using (var reader = new TimexUnitOfWork())
            using (ENotificationType.Employees.GetObserver().Subscribe(ids => reader.ControllerEmployees.ReloadOrAdd(ids.ToList())))
            {
                Assert.Empty(reader.ControllerEmployees.Collection);
                using (var writer = new TimexUnitOfWork())
                {
                    var employee = writer.ControllerEmployees.Create();
                    employee.Name = "Olga";
                    writer.CommitChangesWithConstraint();
                    // The reader is already up to date on the next line, because the notification
                    // arrives during the writer's commit.
                    Assert.Equal("Olga", reader.ControllerEmployees.Collection.Single().Name);
                    employee.Name = "Olga K.";
                    writer.CommitChangesWithConstraint();
                    Assert.Equal("Olga K.", reader.ControllerEmployees.Collection.Single().Name);
                    employee.Delete();
                    writer.CommitChangesWithConstraint();
                    // After the delete, the reload for that id leaves the reader's collection
                    // empty.
                    Assert.Empty(reader.ControllerEmployees.Collection);
                }
            }
        }

        [Fact]
        public void TimeZoneRepositoryFollowsAddModifyDelete()
        {
            // The object is kept outside the unit of work so that its Oid can be looked up again
            // in a later one.
            LogicalTimeZoneXPO always;
            using (var uow = new TimexUnitOfWork())
            {
                always = new LogicalTimeZoneXPO(uow) { Name = "Always", TimeZoneType = EDefaultTimeZoneType.Always };
                uow.CommitChangesWithConstraint();
            }

            // The delegates give the repository its full load, its reload by ids, an item's key
            // and its deleted flag; the last argument is the notification kind it follows.
            var repository = new SdkRepository<LogicalTimeZone>(
                (sdk, session) => sdk.GetPackLogicalTimeZones(session, 0, 0, null),
                (sdk, session, ids) => sdk.GetLogicalTimeZones(session, ids),
                item => item.Oid,
                item => item.IsDeleted,
                ENotificationType.LogicalTimeZones);
            // The repository subscribes before its first read and unsubscribes in finally, so it
            // stops following notifications even when an assertion fails.
            repository.SubscribeOnChanges();
            try
            {
                Assert.Equal(new[] { "Always" }, repository.Collection.Select(item => item.Name));
                using (var uow = new TimexUnitOfWork())
                {
                    var office = new LogicalTimeZoneXPO(uow) { Name = "Office" };
                    // Start and End are in milliseconds: 9 * 3600000 is nine hours and 18 *
                    // 3600000 is eighteen.
                    office.Intervals.Add(new LogicalTimeZoneIntervalXPO(uow) { DayType = EDayType.Monday, Start = 9 * 3600000, End = 18 * 3600000 });
                    uow.CommitChangesWithConstraint();
                    Assert.Equal(new[] { "Always", "Office" }, repository.GetItems().Select(item => item.Name));
                    // The interval comes back as the single Days entry of the second item, so
                    // reloaded items carry their intervals.
                    Assert.Equal(9 * 3600000, repository.GetItems()[1].Days.Single().Start);

                    office.Name = "Office hours";
                    uow.GetObjectByKey<LogicalTimeZoneXPO>(always.Oid).Delete();
                    // A rename and a delete go out in one commit, and the repository applies both:
                    // the deleted item disappears and the renamed one shows its new name.
                    uow.CommitChangesWithConstraint();
                    Assert.Equal(new[] { "Office hours" }, repository.GetItems().Select(item => item.Name));
                }
            }
            finally
            {
                repository.UnsubscribeFromChanges();
            }
        }
    }
}
