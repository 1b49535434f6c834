/*
 * Represents one DVR camera that plays live or archived video in an ActiveX player control, starts
 * and stops recording, and reports its status. Its per-camera state lives in Properties, which
 * SetSettings fills from JSON and ReadConfiguration fills from the DVR. Every channel lookup
 * depends on Channels being loaded there. Record and RecordInTimeLapse return JSON of the same
 * settings type that PlayArchiveVideo parses.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.SmartStationPlugin.Common;
using TallaRen.SmartStationPlugin.Settings;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using AxActiveXPlayerLib;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace TallaRen.SmartStationPlugin.Elements
{
    internal sealed class CameraElement : BaseElement,
      IPlayOnlineVideo,
      IPlayArchiveVideo,
      IRecord,
      IRecordInTimeLapse
    {
        /// <summary>
        /// Starts with NameOnDevice set to the element name; SetSettings and ReadConfiguration fill
        /// in the rest.
        /// </summary>
        internal readonly CameraProperties Properties;
        public CameraElement(string id, string name, IDvrProxy proxy) : base(id, name, proxy)
        {
           
            Properties = new CameraProperties { NameOnDevice = name};
        }
        public override EType Type => EType.ExternalVideoSrc;

        public Control PlayArchiveVideo(IElementContainer elementContainer, string recordSettings)
        {
            var settings = JsonConvert.DeserializeObject<RecordEventSettings>(recordSettings);
            // Playback starts the prealarm span before the record start and is truncated to a
            // whole number: a start of 10000 with a prealarm of 3000 seeks to 7000.
            var from = (long)(Convert.ToDouble(settings.RecordStartTime) - Convert.ToDouble(settings.PrealarmRecordDuration));
            var fromChannel = settings.ChannelId;
            // Settings without a channel id fall back to the current record channel, while the
            // target is always the high-resolution channel.
            if (string.IsNullOrEmpty(fromChannel))
                fromChannel = GetChannel(Properties.RecordChannel);
            var toChannel = GetChannel(EChannelResolution.High);
            var archiveId = DvrProxy.SelectCorrectArchiveId(toChannel, fromChannel);
            // The player is started live before it switches to archive and seeks.
            return PlayVideo(archiveId, ax => { ax.playLive(); ax.playArchive(); ax.seek(from); });
        }

        public Control PlayOnlineVideo(IElementContainer elementContainer)
        {
            // Indexes Channels directly, without the checks GetChannel makes.
            return PlayVideo(Properties.Channels[Properties.PlayChannel], ax => ax.playLive());
        }

        public string Record(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            return JsonConvert.SerializeObject(RecordOperation((id, channel) => DvrProxy.StartRecord(id, channel)));
        }

        public void StopRecord(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            using (DvrProxy.CreateConnection())
            {
                DvrProxy.StopRecord(GetChannel(Properties.RecordChannel));
            }
        }

        public string RecordInTimeLapse(IElementContainer elementContainer, TimeSpan recordDuration, ILifetimeInfo lifetimeInfo)
        {
            var settings = RecordOperation((id, channel) => DvrProxy.StartRecordWithDuration(id, channel, recordDuration));
            // The duration is stored in milliseconds next to the start time and prealarm.
            settings.RecordDuration = recordDuration.TotalMilliseconds;
            return JsonConvert.SerializeObject(settings);
        }

        private Control PlayVideo(string sourceId, Action<AxActiveXPlayer> playAction)
        {
            var screen = new ActiveXUserControl();
            var host = DvrProxy.ConnectionProperties.Host;
            var port = DvrProxy.ConnectionProperties.RtmpPort;
            // The source is the DVR host and RTMP port from the proxy's connection properties,
            // plus the given id.
            screen.axActiveXPlayer1.setSource(host, port, sourceId);
            playAction(screen.axActiveXPlayer1);
            return screen;
        }

        private RecordEventSettings RecordOperation(Action<string, string> recordAction)
        {
            // Resolved before connecting, so a missing channel throws without opening a
            // connection.
            var channel = GetChannel(Properties.RecordChannel);
            double startTime;
            using (DvrProxy.CreateConnection())
            {
                // Server time is read in the same connection just before recording starts, so it
                // marks the record start.
                startTime = DvrProxy.GetServerTime();
                recordAction(Id, channel);
            }
            // A null prealarm time is stored as 0.
            return new RecordEventSettings
            {
                ChannelId = channel,
                RecordStartTime = startTime,
                PrealarmRecordDuration = Properties.PrealarmRecordingTime ?? 0
            };
        }

        private string GetChannel(EChannelResolution resolution)
        {
            var channels = Properties.Channels;
            // Throws ApplicationException when no channels are loaded or when the requested
            // resolution has no channel.
            if (channels == null || channels.Count == 0)
                throw new ApplicationException("Не найдены каналы");

            if (!channels.ContainsKey(resolution))
                throw new ApplicationException($"Не найден канал связи {resolution}");

            return channels[resolution];
        }

        public override void SetSettings(string settings)
        {
            // Overlays the JSON onto the existing Properties, so members absent from the JSON keep
            // their values.
            JsonConvert.PopulateObject(settings, Properties);
        }

        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(Properties);
        }

        public void UpdateStatus(IDvrProxy proxy)
        {
            try
            {                                
                // Recording outranks signal: the status is Record if the DVR reports recording,
                // otherwise Ok or Error from the play channel's signal. Any exception, including a
                // missing channel, gives Error. This method uses the proxy passed in, whose
                // connection the caller manages.
                Status = proxy.RecordStatus(Id) ? EStatus.Record : proxy.SignalStatus(GetChannel(Properties.PlayChannel)) ? EStatus.Ok : EStatus.Error;                
            }
            catch
            {
                Status = EStatus.Error;
            }
        }
        /// <summary>
        /// Change properties for new values
        /// </summary>
        public void ReadConfiguration()
        {
            using (DvrProxy.CreateConnection())
            {
                // Channels must be loaded first, because the prealarm query resolves the record
                // channel from them.
                Properties.Channels = DvrProxy.GetChannels(Id);
                Properties.PrealarmRecordingTime = DvrProxy.GetPrealarmRecordDuration(Id, GetChannel(Properties.RecordChannel));
            }
        }
    }
}
