/*
 * Checks seeding and lookup helpers and the two-sided links between records, on the in-memory
 * store reset in the constructor. Seeding and lookups commit and then query. The address, link and
 * change-name tests work on uncommitted objects inside a single UnitOfWork. Warning 612 is
 * switched off only around the obsolete members used.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// Seeded absence reasons, lookups by name, service addresses, the device's one-to-one links,
    /// and changes reported under the name of the property that changed.
    /// </summary>
    [Collection("DataStore")]
    public class SeedAndLookupTests
    {
        public SeedAndLookupTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void SeedsTheSeventeenAbsenceReasons()
        {
            using (var uow = new UnitOfWork())
            {
#pragma warning disable 612
                // The seeded reasons are keyed by their numeric code, and the codes are not
                // contiguous.
                PrichinaOtsutstviyaXPO.CreatePrichini(uow);
                uow.CommitChanges();
                var reasons = new XPCollection<PrichinaOtsutstviyaXPO>(uow).ToDictionary(item => item.CifrovoyKod);

                Assert.Equal(new[] { 10, 14, 15, 16, 18, 19, 20, 21, 22, 24, 25, 26, 28, 29, 31, 32, 34 }, reasons.Keys.OrderBy(item => item));
                // Code 10 counts as working time and is shown in blue, and code 31 counts as
                // Progul. With the 15 Vixodnoy reasons, that accounts for all seventeen.
                Assert.Equal(("К", PrichinaOtsutstviyaXPO.ZaschitivatKakEnum.Rabochee, Color.Blue.ToArgb()),
                    (reasons[10].BukvenniyKod, reasons[10].ZaschitivatOtsutstvieKak, reasons[10].Cvet.ToArgb()));
                Assert.Equal(("ПР", PrichinaOtsutstviyaXPO.ZaschitivatKakEnum.Progul), (reasons[31].BukvenniyKod, reasons[31].ZaschitivatOtsutstvieKak));
                Assert.Equal(15, reasons.Values.Count(item => item.ZaschitivatOtsutstvieKak == PrichinaOtsutstviyaXPO.ZaschitivatKakEnum.Vixodnoy));
                Assert.Equal("Забастовка", reasons[34].ToString());
#pragma warning restore 612
            }
        }

        [Fact]
        public void FindsPermissionsAndReportLayoutsByName()
        {
            using (var uow = new UnitOfWork())
            {
                new RazreshenieXPO(uow) { SecModuleID = "Employees" };
                var existing = new ReportLayoutXPO(uow) { Name = "Badge" };
                uow.CommitChanges();

                // The lookup matches on SecModuleID and returns null when nothing matches.
                Assert.Equal("Employees", RazreshenieXPO.FindRazreshenie(uow, "Employees").SecModuleID);
                Assert.Null(RazreshenieXPO.FindRazreshenie(uow, "Keri"));
                // An existing layout is returned by name. Otherwise a new one is created in the
                // session, uncommitted and queued to be saved.
                Assert.Same(existing, ReportLayoutXPO.FindByNameOrCreate(uow, "Badge"));
                var created = ReportLayoutXPO.FindByNameOrCreate(uow, "Timesheet");
                Assert.Equal("Timesheet", created.Name);
                Assert.Contains(created, uow.GetObjectsToSave().Cast<object>());
            }
        }

        [Fact]
        public void BuildsServiceAddressesFromTheStoredHostsAndPorts()
        {
            using (var uow = new UnitOfWork())
            {
                var settings = new GeneralSettingsXPO(uow) { ServerServiceAddress = "server", ServerServicePort = 8000 };
                Assert.Equal("net.tcp://server:8000/Timex/TimexServerService/", settings.ServerServiceConnectionString);
                Assert.Equal("net.tcp://server:8000/Timex/ProxyProbe/", settings.ProxyProbeServiceConnectionString);

                var station = new RabochayaStanciyaXPO(uow) { ClientAddress = "desk", ClientPort = 8001, LicenseServiceAddress = "licence", LicenseServicePort = 8002 };
                Assert.Equal("net.tcp://desk:8001/Timex/Common/Client1/", station.TimexClientConnectionString);
                Assert.Equal("net.tcp://licence:8002/Timex/LicenseService/", station.LicenseServiceConnectionString);
                var service = new ServiceXPO(uow) { LocalID = "3" };
                // The service's address uses its workstation's client host and port with LocalID
                // appended, so the Services link must be made before the address is read.
                station.Services.Add(service);
                Assert.Same(station, service.Workstation);
                Assert.Equal("net.tcp://desk:8001/Timex/DeviceServiceTestConnect3/", service.DeviceServiceTestConnectConnectionString);
            }
        }

        [Fact]
        public void DeviceModeAndSluiceRecordsStayLinkedOneToOneFromEitherSide()
        {
            using (var uow = new UnitOfWork())
            {
                var first = new Device1XPO(uow);
                var second = new Device1XPO(uow);
                // The link is one-to-one from either side. Moving the mode to the second device
                // clears the first device's link, and giving the second device another mode clears
                // the old mode's Device.
                var mode = new RejimZppXPO(uow) { Device = first };
                Assert.Same(mode, first.RejimZpp);

                second.RejimZpp = mode;
                Assert.Equal(((RejimZppXPO) null, mode, second), (first.RejimZpp, second.RejimZpp, mode.Device));
                var other = new RejimZppXPO(uow);
                second.RejimZpp = other;
                Assert.Equal(((Device1XPO) null, second), (mode.Device, other.Device));

                var sluice = new ShluzXPO(uow);
                // The sluice link behaves the same from the device side and from the sluice side,
                // and setting Device to null clears the device's Shluz.
                first.Shluz = sluice;
                sluice.Device = second;
                Assert.Equal(((ShluzXPO) null, sluice, second), (first.Shluz, second.Shluz, sluice.Device));
                sluice.Device = null;
                Assert.Null(second.Shluz);
            }
        }

        [Fact]
        public void ChangesAreReportedUnderTheNameOfThePropertyThatChanged()
        {
            using (var uow = new UnitOfWork())
            {
                var names = new List<string>();
                // One list collects the Changed events of all three objects, so its order follows
                // the order of the assignments below.
                void Listen(XPBaseObject item) => item.Changed += (sender, e) => names.Add(e.PropertyName);
#pragma warning disable 612
                var camera = new DVRCameraXPO(uow);
                var reason = new PrichinaOtsutstviyaXPO(uow);
#pragma warning restore 612
                var settings = new GeneralSettingsXPO(uow);
                Listen(camera);
                Listen(reason);
                Listen(settings);

                camera.CameraSettings = "{}";
                reason.ZaschitivatOtsutstvieKak = PrichinaOtsutstviyaXPO.ZaschitivatKakEnum.Progul;
                settings.OperationsVisibleSpanOfDays = 7;
                // Each event is named after the property that was set, across three different
                // classes.
                Assert.Equal(new[] { "CameraSettings", "ZaschitivatOtsutstvieKak", "OperationsVisibleSpanOfDays" }, names);
            }
        }
    }
}
