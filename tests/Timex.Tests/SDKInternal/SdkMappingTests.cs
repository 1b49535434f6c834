/*
 * Round-trips data model objects through SDKClassessFactory. The Create methods build SDK objects
 * whose own Oid and linked Oids are encoded with SharedStatic.Encode. CopyProperties writes an
 * edited SDK object back into the persistent object through a unit of work. The employee test
 * checks scalar fields, including the Supervisor privilege mapping to the Admin role. It also
 * checks that link collections are synced as sets, where null or empty input clears them. The
 * second test covers clearing a status's link, replacing a photo from bytes, and editing a device
 * event's source and time.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.SDKInternal.Common;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.Events.SystemEvents.DeviceConnection.Terminal;
using TallaRen.Timex.Shared.XPO.Source;
using Xunit;

namespace Timex.Tests.SDKInternal
{
    /// <summary>
    /// The data model's objects mapped to the SDK service's objects and back, as the service does.
    /// </summary>
    [Collection("DataStore")]
    public class SdkMappingTests
    {
        public SdkMappingTests()
        {
            // xUnit builds a new instance for each test, so every test starts from an empty store.
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void EmployeeGoesToItsSdkObjectAndBackWithAccessLevelsAndSchedulesSynced()
        {
            var uow = new UnitOfWork();
            var levels = Enumerable.Range(0, 3).Select(_ => new UrovenDostupaXPO(uow)).ToArray();
            var schedules = Enumerable.Range(0, 2).Select(_ => new GrafikSDatoyNachalaXPO(uow)).ToArray();
            var employee = new EmployerXPO(uow) { Name = "Anna", LastName = "Berg", Pin = 42, CardNumber = 123456, Gender = Gender.Female, Privilege = DevicePrivileges.Supervisor };
            employee.AccessLevels.AddRange(new[] { levels[0], levels[1] });
            employee.GrafikiSDatoyNachala.Add(schedules[0]);
            uow.CommitChanges();

            var model = SDKClassessFactory.CreateEmployee(employee);

            Assert.Equal((SharedStatic.Encode(employee.Oid), "Anna", "Berg", 42, 123456UL, EGender.Female, EDeviceUserRole.Admin),
                (model.Oid, model.Name, model.LastName, model.Pin, model.CardNumber, model.Gender, model.DeviceUserRole));
            // Sorted, because the mapping does not promise an order for access levels.
            Assert.Equal(new[] { levels[0].Oid, levels[1].Oid }, model.AccessLevels.Select(item => item.Oid.Decode()).OrderBy(item => item));
            Assert.Equal(new[] { schedules[0].Oid }, model.SchedulesWithStartDate.Select(item => item.Oid.Decode()));

            // {A, B} and incoming {B, C}: A goes, C comes, B stays.
            model.AccessLevels = new[] { SDKClassessFactory.CreateAccessLevel(levels[1]), SDKClassessFactory.CreateAccessLevel(levels[2]) };
            // Null clears the employee's schedules, as asserted below.
            model.SchedulesWithStartDate = null;
            model.Name = "Anne";
            model.Gender = EGender.Male;
            SDKClassessFactory.CopyProperties(uow, model, employee);

            Assert.Equal(new[] { levels[1], levels[2] }.Select(item => item.Oid), employee.AccessLevels.Select(item => item.Oid).OrderBy(item => item));
            Assert.Empty(employee.GrafikiSDatoyNachala);
            Assert.Equal(("Anne", Gender.Male), (employee.Name, employee.Gender));

            // An empty array clears the collection just as null does.
            model.AccessLevels = new AccessLevel[0];
            SDKClassessFactory.CopyProperties(uow, model, employee);
            Assert.Empty(employee.AccessLevels);
        }

        [Fact]
        public void StatusPhotoReaderAndDeviceEventsMapWithTheirLinks()
        {
            var uow = new UnitOfWork();
            var status = new EmpStatusXPO(uow) { TipKorrektirovki = new TipKorrektirovkiXPO(uow) };
            var photo = new EventPhotoXPO(uow) { Photo = new Bitmap(4, 3) };
            var source = new SourceXPO(uow) { Name = "Door 1" };
            var connected = new DeviceConnectedEvent1XPO(uow) { Source = source, TimeUTC = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc) };
            uow.CommitChanges();

            var statusModel = SDKClassessFactory.CreateEmployeeStatus(status);
            Assert.Equal(SharedStatic.Encode(status.TipKorrektirovki.Oid), statusModel.AdjustmentType.Oid);
            statusModel.AdjustmentType = null;
            statusModel.IsFired = true;
            SDKClassessFactory.CopyProperties(uow, statusModel, status);
            Assert.Equal((null, true), (status.TipKorrektirovki, status.Uvolen));

            var photoModel = SDKClassessFactory.CreateEventPhoto(photo);
            // The 4×3 photo is replaced by a 2×5 one sent as bytes; the size check shows the bytes
            // were decoded back into an image.
            photoModel.Photo = new Bitmap(2, 5).ImageToByteArray();
            SDKClassessFactory.CopyProperties(uow, photoModel, photo);
            Assert.Equal(new Size(2, 5), photo.Photo.Size);

            var eventModel = SDKClassessFactory.CreateDeviceConnectedEvent(connected);
            Assert.Equal((SharedStatic.Encode(source.Oid), connected.TimeUTC), (eventModel.Source.Oid, eventModel.TimeUTC));
            eventModel.Source = null;
            eventModel.TimeUTC = eventModel.TimeUTC.AddHours(1);
            SDKClassessFactory.CopyProperties(uow, eventModel, connected);
            // DateTime equality ignores Kind, so comparing with an unspecified-kind value checks
            // only that the time moved one hour later.
            Assert.Equal((null, new DateTime(2024, 5, 1, 9, 0, 0)), (connected.Source, connected.TimeUTC));
        }
    }
}
