using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Newtonsoft.Json;
using PluginHost;
using TallaRen.Timex.LenelPlugin.ExternalSystem;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using Xunit;

namespace Timex.Tests.Lenel
{
    /// <summary>
    /// The manual import of a Lenel system (Element.ImportData) from a Lenel database in a SQLite file:
    /// the parts its data context reads (posts, registration points, time zones, photos, events).
    /// </summary>
    [Collection("DataStore")]
    public sealed class ManualImportTests : IDisposable
    {
        private static readonly string SystemId = "lenel-" + Guid.NewGuid();
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);
        private readonly LenelDatabase database = new LenelDatabase();

        public ManualImportTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        public void Dispose()
        {
            InMemoryDataStore.Default.Reset();
            database.Dispose();
        }

        [Fact]
        public void ImportsPostsPointsPhotosAndEventsMappedOnceEach()
        {
            database.Execute(@"INSERT INTO TITLE VALUES (1, 'Engineer'), (2, '');
                INSERT INTO READER VALUES (1, 1, 'Main door'), (1, 2, 'Exit'), (2, 1, '');
                INSERT INTO ACCESSPANE VALUES (1, 'Panel 1', 10, 0);
                INSERT INTO WORLDTZ VALUES (10, 'GMT+3', 180, 'No such zone');
                INSERT INTO MMOBJS VALUES (7, 0, 1, @p0);", Png());
            var events = new[]
            {
                (100, 1, 7, 0, 0), // granted to an imported employee
                (101, 1, 8, 0, 0), // granted to an employee not imported
                (102, 2, 7, 1, 7), // denied: access level
                (103, 2, 7, 1, 13), // denied: time zone
                (104, 2, 0, 0, 0), // no employee
                (105, 1, 7, 5, 5), // a type not imported
            };
            foreach (var (serial, reader, employee, type, id) in events)
                database.Execute("INSERT INTO EVENTS VALUES (1, @p0, @p1, @p2, @p3, @p4, @p5, @p6)", serial, reader, 5000 + serial, employee, type, id, Start.AddMinutes(serial - 100));
            database.Execute("INSERT INTO EVENTS VALUES (2, 106, 1, 1, 7, 0, 0, @p0)", Start);
            using (var uow = new UnitOfWork())
            {
                new EmployerXPO(uow) { ExternalSystemID = SystemId, IntegrationID = "7", Name = "Anna" };
                var workingArea = new RabochayaOblastXPO(uow);
                workingArea.OblastiVxoda.Add(new OblastXPO(uow) { Name = "Office" });
#pragma warning disable 612, 618
                new TochkaRegistraciiXPO(uow) { ExternalSystemID = SystemId, IntegrationID = "1_1", RabochayaOblastVxoda = workingArea };
#pragma warning restore 612, 618
                uow.CommitChanges();
            }

            var element = new Element(SystemId, "Lenel", null, database.Properties);
            element.SetSettings(JsonConvert.SerializeObject(new ElementSettings { EventsPackCount = 2 }));
            var settings = new ImportSettings
            {
                ImportPosts = true, ImportRegistrationPoints = true, ImportPhotos = true, ImportEvents = true,
                ImportEventsMode = ImportSettings.EImportEventsMode.BeginDate, ImportEventsFrom = Start
            };
            var output = new StringWriter();
            element.ImportData(null, JsonConvert.SerializeObject(settings), new LifetimeInfo(new Canceler(CancellationToken.None, null), output));

            Assert.EndsWith("progress 100%" + Environment.NewLine, output.ToString());
            Assert.Equal(Start.AddMinutes(3), JsonConvert.DeserializeObject<ServiceSettings>(element.GetServiceSettings()).LastEventTimeUtc);
            using (var uow = new UnitOfWork())
            {
                Assert.Equal(new[] { "Engineer" }, new XPCollection<PostXPO>(uow).Select(item => item.Name));
                Assert.Equal(new[] { "1_1 Main door", "1_2 Exit" }, new XPCollection<TochkaRegistraciiXPO>(uow).Select(item => item.IntegrationID + " " + item.Name).OrderBy(item => item));
                var anna = new XPCollection<EmployerXPO>(uow).Single();
                Assert.True(anna.HasPhoto);
                Assert.NotNull(anna.EmployerPhoto.Picture);

                var stored = new XPCollection<AccessControlEvent1XPO>(uow).OrderBy(item => item.ID).ToList();
                Assert.Equal(new[] { "1_100", "1_101", "1_102", "1_103" }, stored.Select(item => item.ID));
                Assert.IsType<DostupRazreshenEvent1XPO>(stored[0]);
                Assert.Equal((anna.Oid, Start, Start.AddHours(3), 5100UL), (stored[0].Employer.Oid, stored[0].TimeUTC, stored[0].TimeSource, stored[0].CardNumber));
                Assert.Equal(TimeSpan.FromHours(3), stored[0].TimeZone.TimeZoneInfo.BaseUtcOffset);
                Assert.IsType<NeizvestniyIdentificatorEvent1XPO>(stored[1]);
                Assert.Null(stored[1].Employer);
                Assert.IsType<NeverniyUrovenDoostupaEvent1XPO>(stored[2]);
                Assert.IsType<NevernayaVremennayaZonaEvent1XPO>(stored[3]);
                Assert.All(stored, item => Assert.Equal(SystemId, item.IntegrationKey.Key));

                var worktime = new XPCollection<WorktimeEvent2XPO>(uow).Single();
                Assert.Equal((WorktimeEvent2XPO.EEventType.Enter, Start), (worktime.EventType, worktime.TimeUTC));
                Assert.Equal("Office", new XPCollection<VhodVOblastEvent1XPO>(uow).Single().Oblast.Name);
                Assert.Equal(WorktimeEvent2XPO.EEventType.Enter, anna.WorktimeType);
            }

            // Again for the new events only: a week back from the last one, each stored once.
            settings.ImportEventsMode = ImportSettings.EImportEventsMode.OnlyNew;
            element.ImportData(null, JsonConvert.SerializeObject(settings), new LifetimeInfo(new Canceler(CancellationToken.None, null), TextWriter.Null));
            using (var uow = new UnitOfWork())
            {
                Assert.Equal(new[] { "1_100", "1_101", "1_102", "1_103" }, new XPCollection<AccessControlEvent1XPO>(uow).Select(item => item.ID).OrderBy(item => item));
                Assert.Single(new XPCollection<WorktimeEvent2XPO>(uow));
            }
        }

        private static byte[] Png()
        {
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
