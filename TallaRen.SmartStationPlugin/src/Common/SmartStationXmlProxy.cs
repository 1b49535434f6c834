/*
 * Each public method sends one command through Request and reads attributes or child elements off
 * the single XML element it returns. The only shared state is the session field: CreateConnection
 * fills it from the login reply, every request made while it is set carries it, and disposing the
 * returned object logs out and clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reactive.Disposables;
using System.Text;
using System.Xml.Linq;
using TallaRen.SmartStationPlugin.Settings;

namespace TallaRen.SmartStationPlugin.Common
{
    /// <summary>
    /// The recorder's XML interface over HTTP: each call is a GET of
    /// http://Host:Port/command?name=value&amp;... and the recorder answers with one XML element.
    /// A connection is a session: login gives its id, which the calls carry until logout.
    /// </summary>
    internal sealed class SmartStationXmlProxy : IDvrProxy
    {
        /// <summary>
        /// There is one of these per proxy, and the plugin gives one proxy to all its elements, so
        /// every caller sends the session the last CreateConnection set; while it is null, requests
        /// go without a session parameter.
        /// </summary>
        private string session;

        public SmartStationXmlProxy(ConnectionProperties connectionProperties)
        {
            ConnectionProperties = connectionProperties;
        }

        public ConnectionProperties ConnectionProperties { get; }

        public IDisposable CreateConnection()
        {
            session = (string)Request("login").Attribute("session");
            return Disposable.Create(() =>
            {
                // Logout is sent while session still holds the id, so the request names the
                // session that ends; the field is cleared only after that.
                Request("logout");
                session = null;
            });
        }

        public string SelectCorrectArchiveId(string toChannel, string fromChannel)
        {
            var archives = Request("archives").Elements("archive").ToList();
            // toChannel's archive wins even when fromChannel's is listed first. fromChannel is
            // tried only when no archive has toChannel, and with neither an ApplicationException
            // names fromChannel.
            var archive = archives.FirstOrDefault(item => (string)item.Attribute("channel") == toChannel)
                          ?? archives.FirstOrDefault(item => (string)item.Attribute("channel") == fromChannel);
            if (archive == null)
                throw new ApplicationException($"Не найден архив канала {fromChannel}");
            return (string)archive.Attribute("id");
        }

        public void StartRecord(string cameraId, string channel)
        {
            Request("start-record", ("camera", cameraId), ("channel", channel));
        }

        public void StartRecordWithDuration(string cameraId, string channel, TimeSpan duration)
        {
            // A TimeSpan of 2.5 seconds goes out as duration=2500, written by Request with the
            // invariant culture.
            Request("start-record", ("camera", cameraId), ("channel", channel), ("duration", duration.TotalMilliseconds));
        }

        public void StopRecord(string channel)
        {
            Request("stop-record", ("channel", channel));
        }

        public double GetServerTime()
        {
            return (double)Request("time").Attribute("value");
        }

        public bool RecordStatus(string cameraId)
        {
            return (bool)Request("recording", ("camera", cameraId)).Attribute("active");
        }

        public bool SignalStatus(string channel)
        {
            return (bool)Request("signal", ("channel", channel)).Attribute("present");
        }

        public Dictionary<EChannelResolution, string> GetChannels(string cameraId)
        {
            // Enum.Parse needs the resolution attribute to name a member exactly, as High or Low,
            // and ToDictionary throws when two channels give the same resolution.
            return Request("channels", ("camera", cameraId)).Elements("channel")
                .ToDictionary(item => (EChannelResolution)Enum.Parse(typeof(EChannelResolution), (string)item.Attribute("resolution")), item => (string)item.Attribute("id"));
        }

        public double? GetPrealarmRecordDuration(string cameraId, string channel)
        {
            // The nullable cast gives null when the reply has no duration attribute, which is how
            // the method reports a channel without prealarm.
            return (double?)Request("prealarm", ("camera", cameraId), ("channel", channel)).Attribute("duration");
        }

        public IEnumerable<Tuple<string, string>> GetCameras()
        {
            return Request("cameras").Elements("camera").Select(item => Tuple.Create((string)item.Attribute("id"), (string)item.Attribute("name"))).ToList();
        }

        /// <summary>
        /// Up to count entries of the event log that are later than the timestamp, oldest first.
        /// </summary>
        public SmartStationEvent[] GetEvents(string timestamp, int count)
        {
            return Request("events", ("from", timestamp), ("count", count)).Elements("event")
                .Select(item => new SmartStationEvent
                {
                    Timestamp = (string)item.Attribute("timestamp"),
                    Kind = (string)item.Attribute("kind"),
                    Level = (string)item.Attribute("level"),
                    Channel = (string)item.Attribute("channel"),
                    Text = item.Value,
                })
                .ToArray();
        }

        private XElement Request(string command, params (string name, object value)[] arguments)
        {
            // Each value goes through Convert.ToString with the invariant culture and then
            // Uri.EscapeDataString. So 1.5 is sent as 1.5 whatever the local culture, and a space
            // is sent as %20.
            var query = arguments.Select(item => $"{item.name}={Uri.EscapeDataString(Convert.ToString(item.value, CultureInfo.InvariantCulture))}").ToList();
            if (session != null)
                query.Add($"session={Uri.EscapeDataString(session)}");
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // With no arguments and no session the URL ends in a bare question mark; a reply
                // that is not one XML element makes XElement.Parse throw.
                return XElement.Parse(client.DownloadString($"http://{ConnectionProperties.Host}:{ConnectionProperties.Port}/{command}?{string.Join("&", query)}"));
            }
        }
    }
}
