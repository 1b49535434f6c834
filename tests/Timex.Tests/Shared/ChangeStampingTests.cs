/*
 * Checks, for each record type listed, how SetChangingTimeIfNeed turns a record's change flag into
 * its TimeForUpdate. A new record takes the first stamp and keeps it, and a loaded unchanged
 * record keeps its stored stamp. Deleting a record lets the next stamp through for every listed
 * type but ReportTemplateXPO. The second test shows that only setter calls that change a value
 * raise the flag, and that values another unit of work reads in from the store do not.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Shared.Interfaces;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// IUpdatable records flag their own changes; SetChangingTimeIfNeed turns the flag into the
    /// TimeForUpdate stamp once.
    /// </summary>
    [Collection("DataStore")]
    public class ChangeStampingTests
    {
        /// <summary>
        /// Two distinct times, so the stamp read back shows which call set it.
        /// </summary>
        private static readonly DateTime First = new DateTime(2021, 1, 1);
        private static readonly DateTime Second = new DateTime(2021, 2, 1);

        public ChangeStampingTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Theory]
        [InlineData(typeof(EmployerXPO), true)]
        [InlineData(typeof(EmpStatusXPO), true)]
        [InlineData(typeof(ImageXPO), true)]
        [InlineData(typeof(RabochayaOblastXPO), true)]
        [InlineData(typeof(RabochayaStanciyaXPO), true)]
        [InlineData(typeof(ServiceXPO), true)]
        [InlineData(typeof(ReportTemplateXPO), false)]
        [InlineData(typeof(LockDataXPO), true)]
        [InlineData(typeof(ExternalSystemObjectXPO), true)]
        [InlineData(typeof(ExternalSystemPluginXPO), true)]
#pragma warning disable 612
        [InlineData(typeof(DVRCameraXPO), true)]
        [InlineData(typeof(DVRPluginXPO), true)]
#pragma warning restore 612
        public void ANewRecordIsStampedOnceALoadedOneOnlyWhenDeleted(Type type, bool deletionIsStamped)
        {
            int oid;
            using (var uow = new UnitOfWork())
            {
                // Each type is built through its session constructor and handled as XPObject for
                // Oid, Delete and the reflective TimeForUpdate read.
                var record = (XPObject) Activator.CreateInstance(type, uow);
                Stamp(record, First);
                // A second stamp before the commit must not replace the first.
                Stamp(record, Second);
                Assert.Equal(First, TimeForUpdate(record));
                uow.CommitChanges();
                oid = record.Oid;
            }

            using (var uow = new UnitOfWork())
            {
                var record = (XPObject) uow.GetObjectByKey(type, oid);
                Assert.Equal(First, TimeForUpdate(record));
                // Loaded and unchanged, the record ignores the stamp.
                Stamp(record, Second);
                Assert.Equal(First, TimeForUpdate(record));
                record.Delete();
                Stamp(record, Second);
                Assert.Equal(deletionIsStamped ? Second : First, TimeForUpdate(record));
            }
        }

        [Fact]
        public void SettersStampOnlyRealChangesAndReadingFromTheStoreDoesNot()
        {
            int oid;
            using (var uow = new UnitOfWork())
            {
                var employee = new EmployerXPO(uow) { Name = "Anna", Comment = "first" };
                uow.CommitChanges();
                oid = employee.Oid;
            }

            using (var uow = new UnitOfWork())
            using (var other = new UnitOfWork())
            {
                var employee = uow.GetObjectByKey<EmployerXPO>(oid);
                // Setting the same name raises no flag, and the Comment change does not either, so
                // TimeForUpdate keeps its default.
                employee.Name = "Anna";
                employee.Comment = "not stamped";
                employee.SetChangingTimeIfNeed(First);
                Assert.Equal(new DateTime(), employee.TimeForUpdate);

                // A change of case alone counts as a change.
                employee.Name = "anna";
                employee.SetChangingTimeIfNeed(First);
                Assert.Equal(First, employee.TimeForUpdate);
                uow.CommitChanges();

                // Another unit of work's commit is read in through the setters, unflagged.
                var copy = other.GetObjectByKey<EmployerXPO>(oid);
                uow.GetObjectByKey<EmployerXPO>(oid).LastName = "Orlova";
                uow.CommitChanges();
                // The query hands back the object other already holds, with the committed last
                // name read into it through its setters; those calls must not flag it, so the
                // Second stamp is refused.
                Assert.Same(copy, other.FindObject<EmployerXPO>(new DevExpress.Data.Filtering.BinaryOperator("LastName", "Orlova")));
                Assert.Equal("Orlova", copy.LastName);
                copy.SetChangingTimeIfNeed(Second);
                Assert.Equal(First, copy.TimeForUpdate);
            }
        }

        private static void Stamp(XPObject record, DateTime time) => ((IUpdatable) record).SetChangingTimeIfNeed(time);

        private static DateTime TimeForUpdate(XPObject record) => (DateTime) record.GetType().GetProperty("TimeForUpdate").GetValue(record);
    }
}
