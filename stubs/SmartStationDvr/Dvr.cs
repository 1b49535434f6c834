// Stand-in for the SmartStation video recorder (DVR): what it keeps. Three cameras, each with its channels (the stream
// of one resolution, with or without a signal, recording or not, with its prealarm time), the archive of each channel
// that has recorded, the recorder's clock and its event log. DvrServer answers the recorder's XML interface over it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartStationDvr
{
    public sealed class Channel
    {
        public string Id { get; set; }

        public string Resolution { get; set; }

        public bool Signal { get; set; } = true;

        /// <summary>
        /// Milliseconds of video kept before a recording start; null: none.
        /// </summary>
        public double? Prealarm { get; set; }

        public bool Recording { get; set; }

        /// <summary>
        /// When a recording with a duration ends by itself.
        /// </summary>
        public DateTime? RecordingUntil { get; set; }

        /// <summary>
        /// The archive of the channel, made when it first records.
        /// </summary>
        public string ArchiveId { get; set; }
    }

    public sealed class Camera
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<Channel> Channels { get; } = new List<Channel>();
    }

    public sealed class DvrEvent
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC; one for each event, in the order they came.
        /// </summary>
        public long Timestamp { get; set; }

        public string Kind { get; set; }

        public int Level { get; set; }

        public string Channel { get; set; }

        public string Text { get; set; }
    }

    public sealed class Dvr
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public Dvr()
        {
            Cameras.Add(NewCamera("1", "Entrance", ("High", 5000), ("Low", 5000)));
            Cameras.Add(NewCamera("2", "Parking", ("High", null), ("Low", null)));
            var yard = NewCamera("3", "Yard", ("High", null));
            yard.Channels[0].Signal = false;
            Cameras.Add(yard);
            Log("device", 1, null, "Recorder started");
        }

        public List<Camera> Cameras { get; } = new List<Camera>();

        public List<DvrEvent> Events { get; } = new List<DvrEvent>();

        public static long Now => (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;

        public IEnumerable<Channel> Channels => Cameras.SelectMany(camera => camera.Channels);

        public Camera GetCamera(string id)
        {
            return Cameras.FirstOrDefault(camera => camera.Id == id) ?? throw new KeyNotFoundException($"No camera {id}");
        }

        public Channel GetChannel(string id)
        {
            return Channels.FirstOrDefault(channel => channel.Id == id) ?? throw new KeyNotFoundException($"No channel {id}");
        }

        /// <summary>
        /// Whether the channel records now; a recording with a duration stops when it is over.
        /// </summary>
        public bool IsRecording(Channel channel)
        {
            if (channel.Recording && channel.RecordingUntil <= DateTime.UtcNow)
                Stop(channel, "Recording finished");
            return channel.Recording;
        }

        public void StartRecord(string cameraId, string channelId, TimeSpan? duration)
        {
            var channel = GetCamera(cameraId).Channels.FirstOrDefault(item => item.Id == channelId)
                          ?? throw new KeyNotFoundException($"No channel {channelId} on camera {cameraId}");
            channel.Recording = true;
            channel.RecordingUntil = DateTime.UtcNow + duration;
            channel.ArchiveId = channel.ArchiveId ?? "archive-" + channel.Id;
            Log("channelav", 1, channel.Id, duration == null ? "Recording started" : $"Recording started for {duration.Value.TotalSeconds} s");
        }

        public void StopRecord(string channelId)
        {
            var channel = GetChannel(channelId);
            if (IsRecording(channel))
                Stop(channel, "Recording stopped");
        }

        /// <summary>
        /// The camera's signal on the channel comes or goes (a cable plugged in or pulled out).
        /// </summary>
        public void SetSignal(string channelId, bool present)
        {
            var channel = GetChannel(channelId);
            channel.Signal = present;
            Log("channelav", present ? 1 : 4, channel.Id, present ? "Signal restored" : "Signal lost");
        }

        /// <summary>
        /// Up to count events later than the time, oldest first.
        /// </summary>
        public IEnumerable<DvrEvent> GetEvents(double from, int count)
        {
            return Events.Where(item => item.Timestamp > from).Take(count);
        }

        private void Stop(Channel channel, string text)
        {
            channel.Recording = false;
            channel.RecordingUntil = null;
            Log("channelav", 1, channel.Id, text);
        }

        private void Log(string kind, int level, string channel, string text)
        {
            var timestamp = Math.Max(Now, Events.Count == 0 ? 0 : Events[Events.Count - 1].Timestamp + 1);
            Events.Add(new DvrEvent { Timestamp = timestamp, Kind = kind, Level = level, Channel = channel, Text = text });
        }

        private static Camera NewCamera(string id, string name, params (string resolution, double? prealarm)[] channels)
        {
            var camera = new Camera { Id = id, Name = name };
            camera.Channels.AddRange(channels.Select(item => new Channel { Id = $"{id}-{item.resolution.ToLowerInvariant()}", Resolution = item.resolution, Prealarm = item.prealarm }));
            return camera;
        }
    }
}
