using System;
using System.Linq;
using Newtonsoft.Json;
using TallaRen.SmartStationPlugin;
using TallaRen.SmartStationPlugin.Common;
using TallaRen.SmartStationPlugin.Elements;
using TallaRen.SmartStationPlugin.Settings;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using Xunit;

namespace Timex.Tests.SmartStation
{
    /// <summary>
    /// The plugin's jobs that give the host a control or read back what a camera holds, through
    /// the elements the plugin fills in, against the recorder stand-in.
    /// </summary>
    [Collection("DataStore")]
    public class SmartStationPluginTests : DvrFixture
    {
        /// <summary>
        /// The Entrance camera's channel ids and its 5000 ms pre-alarm. Tests prepend a
        /// RecordChannel or PlayChannel.
        /// </summary>
        private const string EntranceChannels = "\"Channels\":{\"High\":\"1-high\",\"Low\":\"1-low\"},\"PrealarmRecordingTime\":5000";
        private readonly SmartStationPlugin plugin = new SmartStationPlugin();

        public SmartStationPluginTests()
        {
            plugin.SetConnectionSettings(ConnectionSettings);
        }

        [Fact]
        public void ReadsCamerasChannelsAndPrealarmOverTheStoredSettingsOfTheSameCamera()
        {
            // The stored settings for Parking hold a stale High channel and a pre-alarm of 9.
            var root = Fill(new Container(EType.ExternalVideoSrc, "2", "Parking", "{\"RecordChannel\":1,\"Channels\":{\"High\":\"old\"},\"PrealarmRecordingTime\":9}"));

            plugin.ReadConfiguration(root, null);

            // After reading, the root's children are the recorder's three cameras, with ids 1 to
            // 3.
            var cameras = ((IComposite)root.Element).GetChildren().Cast<CameraElement>().ToList();
            Assert.Equal(new[] { "1 Entrance", "2 Parking", "3 Yard" }, cameras.Select(camera => $"{camera.Id} {camera.Name}"));
            // Entrance had no stored settings and takes its channels and its 5000 pre-alarm from
            // the recorder.
            Assert.Equal("{\"NameOnDevice\":\"Entrance\",\"RecordChannel\":0,\"PlayChannel\":0,\"Channels\":{\"High\":\"1-high\",\"Low\":\"1-low\"},\"PrealarmRecordingTime\":5000.0}",
                cameras[0].GetSettings());
            // Parking keeps its stored RecordChannel 1, but its channels and pre-alarm come from
            // the recorder: "old" is replaced and 9 becomes null.
            Assert.Equal("{\"NameOnDevice\":\"Parking\",\"RecordChannel\":1,\"PlayChannel\":0,\"Channels\":{\"High\":\"2-high\",\"Low\":\"2-low\"},\"PrealarmRecordingTime\":null}",
                cameras[1].GetSettings());
        }

        [Fact]
        public void LiveVideoPlaysThePlayChannelOfTheCamera()
        {
            // PlayChannel 1 selects the Low channel, so live video plays 1-low on the RTMP port
            // from the connection settings.
            var camera = new Container(EType.ExternalVideoSrc, "1", "Entrance", "{\"PlayChannel\":1," + EntranceChannels + "}");
            Fill(camera);

            using (var screen = (ActiveXUserControl)((IPlayOnlineVideo)camera.Element).PlayOnlineVideo(camera))
                Assert.Equal("rtmp://127.0.0.1:1935/1-low live", screen.axActiveXPlayer1.Text);
        }

        [Fact]
        public void ArchiveVideoPlaysTheHighChannelsArchiveWhenThereIsOneFromThePrealarmOn()
        {
            var camera = new Container(EType.ExternalVideoSrc, "1", "Entrance", "{\"RecordChannel\":1," + EntranceChannels + "}");
            Fill(camera);
            var record = ((IRecord)camera.Element).Record(camera, null);
            // The expected archive start is the record start minus the 5000 ms pre-alarm, in
            // milliseconds since 1970.
            var from = new DateTime(1970, 1, 1).AddMilliseconds((long)JsonConvert.DeserializeObject<RecordEventSettings>(record).RecordStartTime - 5000);

            // Only the low channel is recording, so the archive plays archive-1-low.
            Assert.Equal($"rtmp://127.0.0.1:1935/archive-1-low archive from {from:yyyy-MM-dd HH:mm:ss.fff} UTC", PlayArchive(camera, record));
            // Once the high channel also records, archive playback switches to it.
            Server.Dvr.StartRecord("1", "1-high", null);
            Assert.StartsWith("rtmp://127.0.0.1:1935/archive-1-high archive from ", PlayArchive(camera, record));
        }

        [Fact]
        public void CameraSettingsKeepWhatNewSettingsLeaveOutAndChooseTheRecordChannel()
        {
            var camera = new Container(EType.ExternalVideoSrc, "1", "Entrance", "{\"RecordChannel\":1," + EntranceChannels + "}");
            Fill(camera);

            // New settings that give only PlayChannel keep every other field, RecordChannel 1
            // included.
            camera.Element.SetSettings("{\"PlayChannel\":1}");

            Assert.Equal("{\"NameOnDevice\":\"Entrance\",\"RecordChannel\":1,\"PlayChannel\":1,\"Channels\":{\"High\":\"1-high\",\"Low\":\"1-low\"},\"PrealarmRecordingTime\":5000.0}",
                camera.Element.GetSettings());
            // RecordChannel 1 makes a time-lapse record on the low channel.
            Assert.Contains("\"ChannelId\":\"1-low\"", ((IRecordInTimeLapse)camera.Element).RecordInTimeLapse(camera, TimeSpan.FromSeconds(5), null));
            Assert.True(Server.Dvr.GetChannel("1-low").Recording);
        }

        private Container Fill(Container camera)
        {
            // A settings-less DVR root with the camera as its only child. FillElements sets each
            // container's Element.
            var root = new Container(EType.ExternalVideoSystem, "DVR", "DVR", null, camera);
            plugin.FillElements(root);
            return root;
        }

        private static string PlayArchive(Container camera, string record)
        {
            // The player control is disposed once its text is read.
            using (var screen = (ActiveXUserControl)((IPlayArchiveVideo)camera.Element).PlayArchiveVideo(camera, record))
                return screen.axActiveXPlayer1.Text;
        }
    }
}
