using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Skuds.Common;
using TallaRen.Timex.Skuds.ZKSoftware.Commands.DataUpload;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal;
using Xunit;
using zkemkeeper;

namespace Timex.Tests.ZKSoftware
{
    /// <summary>
    /// ZKUploadCommand on a terminal of the store, against the stand-in terminal at its address.
    /// </summary>
    [Collection("DataStore")]
    public class ZKUploadTests
    {
        private const string Ip = "127.0.0.1";
        private const int Port = 4370;

        /// <summary>
        /// xUnit creates a new instance for each test, so this plugs the terminal at the address
        /// before the constructor seeds the store.
        /// </summary>
        private readonly ZKTerminal device = ZKTerminal.Plug(Ip, Port);

        public ZKUploadTests()
        {
            // The collection shares InMemoryDataStore.Default, so without Reset rows from earlier
            // tests would remain.
            InMemoryDataStore.Default.Reset();
            using (var uow = new UnitOfWork())
            {
                var terminal = new Device1XPO(uow)
                {
                    Name = "Entrance",
                    IP = Ip,
                    Port = Port,
                    AlgoVersion = FingerPrintType.ZK10,
                    TypeInfo = new DeviceTypeInfo1XPO(uow) { Name = "Iface" }
                };
                var workHours = new LogicalTimeZoneXPO(uow) { Name = "Work hours" };
                // Bounds are milliseconds from midnight: 9 * 3600000 = 32400000 is 09:00 and 18 *
                // 3600000 = 64800000 is 18:00. The full-upload test expects these as the Monday
                // string 09001800.
                workHours.Intervals.Add(new LogicalTimeZoneIntervalXPO(uow) { DayType = EDayType.Monday, Start = 9 * 3600000, End = 18 * 3600000 });
                var staff = new UrovenDostupaXPO(uow) { TimeZone = workHours, IdentificationMode = EIdentificationMode.CardAndPin };
                staff.Devices.Add(terminal);
                // Later tests find this level by IdentificationMode None, since only the staff
                // level sets CardAndPin.
                var always = new UrovenDostupaXPO(uow) { TimeZone = new LogicalTimeZoneXPO(uow) { TimeZoneType = EDefaultTimeZoneType.Always } };
                always.Devices.Add(terminal);

                var ivanov = Employee(uow, 1, "Ivanov", 1001);
                AddPrint(ivanov, 0, 1);
                AddPrint(ivanov, 1, 2);
                ivanov.FaceTemplate.IsFaceTemplate = true;
                ivanov.FaceTemplate.FaceWablon = Convert.ToBase64String(new byte[] { 7, 7, 7 });
                ivanov.EmployerPhoto = new ImageXPO(uow) { Picture = new Bitmap(4, 4) };
                ivanov.HasPhoto = true;
                staff.Employees.Add(ivanov);
                always.Employees.Add(ivanov);

                var petrov = Employee(uow, 2, "Petrov", 1002);
                AddPrint(petrov, 0, 3);
                staff.Employees.Add(petrov);
                uow.CommitChanges();
            }
        }

        [Theory]
        [InlineData("Iface")]
        [InlineData("F18")]
        public void FullUploadClearsTheTerminalThenSendsEverything(string typeName)
        {
            // A user already on the terminal must be gone after a full upload, which shows the
            // terminal was cleared first.
            device.Users["99"] = new ZKUser();
            using (var uow = new UnitOfWork())
            {
                // Only one device type exists, so null criteria find it; the theory repeats the
                // upload for both type names.
                uow.FindObject<DeviceTypeInfo1XPO>(null).Name = typeName;
                uow.CommitChanges();
            }

            var command = Upload(true);

            Assert.True(command.LoggerManager.TaskSucceeded);
            Assert.Equal(new[] { "1", "2" }, device.Users.Keys.OrderBy(key => key));
            var ivanov = device.Users["1"];
            Assert.Equal("Ivanov", ivanov.Name);
            Assert.Equal("1001", ivanov.CardNumber);
            Assert.Equal((int)EIdentificationMode.CardAndPin, ivanov.VerifyStyle);
            Assert.Equal(new[] { 0, 1 }, ivanov.Templates.Keys.OrderBy(key => key));
            Assert.Equal(Convert.ToBase64String(new byte[] { 2, (byte)FingerPrintType.ZK10 }), ivanov.Templates[1]);
            Assert.Equal(Convert.ToBase64String(new byte[] { 7, 7, 7 }), ivanov.Faces.Values.Single());
            Assert.Contains("1.jpg", device.Files.Keys);
            // Work hours is zone 1 (Monday 09:00-18:00), the always zone 2.
            Assert.Equal("00000000" + "09001800" + string.Concat(Enumerable.Repeat("00000000", 5)), device.TimeZones[1]);
            Assert.Equal(string.Concat(Enumerable.Repeat("00002359", 7)), device.TimeZones[2]);
            // Ivanov is on both levels and gets zones 1 and 2; Petrov is only on staff and gets
            // zone 1.
            Assert.Equal(new[] { 1, 2 }, ivanov.TimeZones);
            Assert.Equal(new[] { 1 }, device.Users["2"].TimeZones);
            // The terminal is expected to have been restarted once, left enabled and left with no
            // open connection.
            Assert.Equal(1, device.Restarts);
            Assert.True(device.Enabled);
            Assert.Equal(0, device.Connections);
            AssertSnapshotHolds(1, 2);
        }

        [Fact]
        public void IncrementalUploadSendsOnlyTheDifferencesAndSavesTheSnapshot()
        {
            Upload(true);
            // Taken off the terminal behind the upload's back: unchanged in the store, so not sent again.
            device.Users["2"].Templates.Clear();
            using (var uow = new UnitOfWork())
            {
                var ivanov = uow.FindObject<EmployerXPO>(new BinaryOperator("Pin", 1));
                ivanov.LastName = "Ivanova";
                AddPrint(ivanov, 5, 9);
                var sidorov = Employee(uow, 3, "Sidorov", 0);
                uow.FindObject<UrovenDostupaXPO>(new BinaryOperator("IdentificationMode", EIdentificationMode.CardAndPin)).Employees.Add(sidorov);
                uow.CommitChanges();
            }

            var command = Upload(false);

            Assert.True(command.LoggerManager.TaskSucceeded);
            Assert.Equal("Ivanova", device.Users["1"].Name);
            Assert.Equal(new[] { 0, 1, 5 }, device.Users["1"].Templates.Keys.OrderBy(key => key));
            Assert.Empty(device.Users["2"].Templates);
            Assert.Equal(string.Empty, device.Users["3"].CardNumber);
            Assert.Equal(new[] { 1 }, device.Users["3"].TimeZones);
            // Restarts still counts only the full upload's restart, so the incremental upload is
            // expected not to restart the terminal.
            Assert.Equal(1, device.Restarts);
            AssertSnapshotHolds(1, 2, 3);
        }

        [Fact]
        public void IncrementalUploadRemovesWhatLeftTheStore()
        {
            Upload(true);
            using (var uow = new UnitOfWork())
            {
                var ivanov = uow.FindObject<EmployerXPO>(new BinaryOperator("Pin", 1));
                // Clearing the flags on every algorithm's slot of finger 1 and on the face marks
                // them as removed. Setting Uvolen on Petrov is expected to drop him from the
                // terminal and from the snapshot.
                ivanov.FingerPrints.Where(item => item.Index == 1).ToList().ForEach(item => item.IsFingerPrint = false);
                ivanov.FaceTemplate.IsFaceTemplate = false;
                // The always level leaves the terminal, and its zone with it.
                var always = uow.FindObject<UrovenDostupaXPO>(new BinaryOperator("IdentificationMode", EIdentificationMode.None));
                always.Devices.Remove(always.Devices.Single());
                uow.FindObject<EmployerXPO>(new BinaryOperator("Pin", 2)).Uvolen = DateTime.Today;
                uow.CommitChanges();
            }

            Upload(false);

            Assert.Equal(new[] { "1" }, device.Users.Keys);
            Assert.Equal(new[] { 0 }, device.Users["1"].Templates.Keys);
            Assert.Empty(device.Users["1"].Faces);
            Assert.Equal(new[] { 1 }, device.TimeZones.Keys);
            Assert.Equal(new[] { 1 }, device.Users["1"].TimeZones);
            AssertSnapshotHolds(1);
        }

        [Fact]
        public void EndBatchUpdateIsRetriedOnTimeoutAndABatchThatNeverCommitsIsSentNextTime()
        {
            // Three lost commits are absorbed by retrying EndBatchUpdate, so both users still
            // arrive.
            device.LoseBatchCommits(3);
            Upload(true);
            Assert.Equal(2, device.Users.Count);

            // Four lost answers drop the users' batch and what depends on them; the rest goes on.
            device.LoseBatchCommits(4);
            var command = Upload(true);
            Assert.True(command.LoggerManager.TaskSucceeded);
            // The users' batch is dropped, yet both zones arrive and the task succeeds. The
            // snapshot then holds no pins, so the incremental upload below sends both users again.
            Assert.Empty(device.Users);
            Assert.Equal(2, device.TimeZones.Count);
            AssertSnapshotHolds();

            Upload(false);
            Assert.Equal(new[] { 0, 1 }, device.Users["1"].Templates.Keys.OrderBy(key => key));
            AssertSnapshotHolds(1, 2);
        }

        [Fact]
        public void AFailureMidUploadIsReportedAndTheNextUploadIsFull()
        {
            Upload(true);
            using (var uow = new UnitOfWork())
            {
                uow.FindObject<FingerPrintXPO>(CriteriaOperator.Parse("Index = 1 And AlgoVersion = ?", FingerPrintType.ZK10)).FingerWablon = Convert.ToBase64String(new byte[] { 8 });
                uow.CommitChanges();
            }

            // The same four lost commits end this incremental upload as a failure with a network
            // timeout and one error comment naming BatchUpdate.
            device.LoseBatchCommits(4);
            var command = Upload(false);

            Assert.False(command.LoggerManager.TaskSucceeded);
            Assert.Equal(CZKEM.ErrorNetworkTimeout, command.LoggerManager.TaskErrorCode);
            Assert.Contains("BatchUpdate", command.LoggerManager.ErrorComments.Single());
            Assert.Equal(0, device.Connections);
            using (var uow = new UnitOfWork())
            {
                // The failed run is stored as an unsuccessful transaction. The next Upload(false)
                // is then expected to act as full: Restarts reaches 2 and the changed template
                // arrives.
                Assert.False(uow.FindObject<Device1XPO>(null).LatestDataTransaction.WasTransactionSucceeded);
            }

            Upload(false);
            Assert.Equal(2, device.Restarts);
            Assert.Equal(Convert.ToBase64String(new byte[] { 8 }), device.Users["1"].Templates[1]);
            AssertSnapshotHolds(1, 2);
        }

        /// <summary>
        /// The command works on the unit of work it is given and on the single device in it;
        /// callers read only its LoggerManager after the unit is disposed.
        /// </summary>
        private static ZKUploadCommand Upload(bool full)
        {
            using (var uow = new UnitOfWork())
            {
                var command = new ZKUploadCommand(new Canceler())
                {
                    ModeOfFullUpload = full,
                    UnitOfWork = uow,
                    Terminal = uow.FindObject<Device1XPO>(null)
                };
                command.Execute();
                return command;
            }
        }

        /// <summary>
        /// Pins must be passed in ascending order, because the snapshot's pins are sorted before
        /// comparing. Calling with no arguments asserts an empty snapshot.
        /// </summary>
        private static void AssertSnapshotHolds(params int[] pins)
        {
            using (var uow = new UnitOfWork())
            {
                var transaction = uow.FindObject<Device1XPO>(null).LatestDataTransaction;
                Assert.True(transaction.WasTransactionSucceeded);
                var snapshot = ScudStatic.GetDeserializedData<ZKDataTransaction>(transaction);
                Assert.Equal(pins, snapshot.Users.Values.Select(user => user.Pin).OrderBy(pin => pin));
            }
        }

        private static EmployerXPO Employee(Session session, int pin, string lastName, ulong card)
        {
            return new EmployerXPO(session) { Pin = pin, LastName = lastName, CardNumber = card, Password = "12" };
        }

        /// <summary>
        /// Fills the finger's slot of each algorithm; the terminal reads the ZK10 one.
        /// </summary>
        private static void AddPrint(EmployerXPO employee, int index, byte value)
        {
            foreach (var slot in employee.FingerPrints.Where(item => item.Index == index))
            {
                slot.IsFingerPrint = true;
                // Each template is the given value followed by the slot's algorithm byte, so the
                // assertions can tell which algorithm's template reached the terminal.
                slot.FingerWablon = Convert.ToBase64String(new[] { value, (byte)slot.AlgoVersion });
            }
        }

        /// <summary>
        /// Never requests cancellation, and the timed overload only sleeps, so any wait the command
        /// asks for between retries really elapses.
        /// </summary>
        private sealed class Canceler : ICanceler
        {
            public bool IsCancellationRequested => false;

            public void ThrowIfCancellationRequested()
            {
            }

            public void ThrowIfCancellationRequested(int millisecondsTimeout)
            {
                Thread.Sleep(millisecondsTimeout);
            }
        }
    }
}
