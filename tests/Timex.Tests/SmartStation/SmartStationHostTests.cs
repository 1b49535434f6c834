using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using DevExpress.Xpo;
using Newtonsoft.Json;
using PluginHost;
using SmartStationDvr;
using TallaRen.SmartStationPlugin;
using TallaRen.SmartStationPlugin.Settings;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.XPO.Events;
using Xunit;

namespace Timex.Tests.SmartStation
{
    /// <summary>
    /// The plugin's jobs as PluginHost runs them, against the recorder stand-in.
    /// </summary>
    [Collection("DataStore")]
    public class SmartStationHostTests : DvrFixture
    {
        /// <summary>
        /// GetTempFileName creates the file. Only its path is kept, and the file is deleted in the
        /// constructor.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();

        public SmartStationHostTests()
        {
            // The host starts with no stored data.
            File.Delete(dataFile);
            Run("add", "-", "ExternalVideoSystem", "DVR");
            Assert.Equal(0, Run("test-connection", ConnectionSettings).code);
        }

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(dataFile);
        }

        [Fact]
        public void StatusShowsRecordingWorkingAndSilentCamerasAndAllErrorsWithoutTheRecorder()
        {
            // read-configuration creates the Entrance, Parking and Yard camera elements that
            // status lists.
            Run("read-configuration");
            Run("record", "Entrance");

            // Entrance shows Record because it was just started. Parking and Yard get their states
            // with no action here.
            Assert.Equal("DVR Ok, Entrance Record, Parking Ok, Yard Error", Statuses(Run("status", "DVR").output));

            // With the recorder gone, every element, the root included, reports Error.
            Server.Dispose();
            Assert.Equal("DVR Error, Entrance Error, Parking Error, Yard Error", Statuses(Run("status", "DVR").output));
        }

        [Fact]
        public void RecordsStopsAndRecordsInTimeLapseOnTheRecordChannel()
        {
            Run("read-configuration");
            var before = Dvr.Now;
            // The first line of the output is the recorded event's settings as JSON.
            var record = JsonConvert.DeserializeObject<RecordEventSettings>(Run("record", "Entrance").output.Split('\n')[0]);

            // Entrance records on its high channel with 5000 ms of pre-alarm and a duration of 0.
            // It keeps recording until stop-record.
            Assert.Equal(("1-high", 5000d, 0d), (record.ChannelId, record.PrealarmRecordDuration, record.RecordDuration));
            Assert.InRange(record.RecordStartTime, before, Dvr.Now);
            Assert.True(Server.Dvr.GetChannel("1-high").Recording);
            Run("stop-record", "Entrance");
            Assert.False(Server.Dvr.GetChannel("1-high").Recording);

            // A 60-second time-lapse gives RecordDuration 60000 ms and no pre-alarm.
            var timeLapse = JsonConvert.DeserializeObject<RecordEventSettings>(Run("record-time-lapse", "Parking", "60").output.Split('\n')[0]);
            Assert.Equal(("2-high", 0d, 60000d), (timeLapse.ChannelId, timeLapse.PrealarmRecordDuration, timeLapse.RecordDuration));
            // The 50-second lower bound leaves room for the time the command took.
            Assert.InRange(Server.Dvr.GetChannel("2-high").RecordingUntil.Value, DateTime.UtcNow.AddSeconds(50), DateTime.UtcNow.AddSeconds(60));
        }

        [Fact]
        public void CollectsTheEventLogPageByPageWithKindsAndLevelsConvertedAndGoesOnAfterTheNewest()
        {
            // Makes 125 loss and restore pairs, which is 250 events. The sleeps give each event
            // its own millisecond timestamp.
            for (var i = 0; i < 125; i++)
            {
                Server.Dvr.SetSignal("2-low", false);
                Thread.Sleep(1);
                Server.Dvr.SetSignal("2-low", true);
                Thread.Sleep(1);
            }
            Thread.Sleep(10);

            Run("events", "DVR");
            var events = StoredEvents();
            // The stored times, in milliseconds since 1970, match the recorder's events one to one
            // and in order, so no page is lost or repeated.
            Assert.Equal(Server.Dvr.Events.Select(item => item.Timestamp), events.Select(item => (long)(item.TimeUTC - new DateTime(1970, 1, 1)).TotalMilliseconds));
            Assert.Equal((EEventType.InformationDevCanEvent, null, "Recorder started"), (events[0].Type, events[0].ID, events[0].Description));
            Assert.Equal((EEventType.ErrorChanEvt, "2-low", "Signal lost"), (events[1].Type, events[1].ID, events[1].Description));
            Assert.Equal((EEventType.InformationChanEvt, "2-low", "Signal restored"), (events[2].Type, events[2].ID, events[2].Description));

            // loadTo is taken between sleeps, so the 3-high event comes strictly after it. Loading
            // up to loadTo leaves the count at 251 (250 plus "Recorder started").
            Thread.Sleep(10);
            var loadTo = DateTime.UtcNow;
            Thread.Sleep(10);
            Server.Dvr.SetSignal("3-high", true);
            Run("events", "DVR", loadTo.ToString("o"));
            Assert.Equal(251, StoredEvents().Length);
            Thread.Sleep(10);
            // With no end time given, collection resumes after the newest stored event and adds
            // only the 3-high event.
            Run("events", "DVR");
            Assert.Equal("3-high", StoredEvents().Skip(251).Single().ID);
        }

        private static ExternalSystemEventXPO[] StoredEvents()
        {
            using (var uow = new UnitOfWork())
            {
                // Ordering by TimeUTC matches the recorder's order, since every timestamp differs.
                return new XPCollection<ExternalSystemEventXPO>(uow).OrderBy(item => item.TimeUTC).ToArray();
            }
        }

        private static string Statuses(string tree)
        {
            // For each line, takes the first non-space word as the element name and the word after
            // ", status " as its state. The pairs are joined in output order.
            return string.Join(", ", Regex.Matches(tree, @"^\s*(\S+) .*, status (\w+)", RegexOptions.Multiline).Cast<Match>()
                .Select(match => $"{match.Groups[1].Value} {match.Groups[2].Value}"));
        }

        private (int code, string output) Run(params string[] command)
        {
            var output = new StringWriter();
            // The host is given the plugin's assembly path, the data file and the device name,
            // followed by the command. Its output is captured with the exit code.
            var args = new[] { typeof(SmartStationPlugin).Assembly.Location, dataFile, SmartStationPlugin.DeviceName }.Concat(command).ToArray();
            return (Program.Run(args, output), output.ToString());
        }
    }
}
