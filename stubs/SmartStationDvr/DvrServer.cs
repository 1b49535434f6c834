// Stand-in for the SmartStation video recorder (see Dvr.cs): its XML interface over HTTP on 127.0.0.1. Each call is a
// GET of /command?name=value&...; the answer is one XML element, or <error> with status 404 (unknown camera, channel
// or command) or 403 (unknown session). Login opens a session whose id the calls may carry until logout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SmartStationDvr
{
    public sealed class DvrServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private int lastSession;

        public DvrServer(int port)
        {
            Port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "SmartStation DVR" }.Start();
        }

        public int Port { get; }

        /// <summary>
        /// What the recorder keeps; lock it to change it while the server runs.
        /// </summary>
        public Dvr Dvr { get; } = new Dvr();

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            XElement answer;
            var status = 200;
            try
            {
                lock (Dvr)
                {
                    var session = query["session"];
                    if (session != null && !sessions.Contains(session))
                        throw new UnauthorizedAccessException($"No session {session}");
                    answer = Execute(context.Request.Url.AbsolutePath.Trim('/'), query);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                (status, answer) = (403, new XElement("error", e.Message));
            }
            catch (Exception e)
            {
                (status, answer) = (404, new XElement("error", e.Message));
            }
            var bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private XElement Execute(string command, System.Collections.Specialized.NameValueCollection query)
        {
            switch (command)
            {
                case "login":
                    var session = (++lastSession).ToString(CultureInfo.InvariantCulture);
                    sessions.Add(session);
                    return new XElement("session", new XAttribute("session", session));
                case "logout":
                    sessions.Remove(query["session"]);
                    return new XElement("ok");
                case "time":
                    return new XElement("time", new XAttribute("value", Dvr.Now));
                case "cameras":
                    return new XElement("cameras", Dvr.Cameras.Select(camera => new XElement("camera", new XAttribute("id", camera.Id), new XAttribute("name", camera.Name))));
                case "channels":
                    return new XElement("channels", Dvr.GetCamera(query["camera"]).Channels.Select(channel =>
                        new XElement("channel", new XAttribute("resolution", channel.Resolution), new XAttribute("id", channel.Id))));
                case "prealarm":
                    var prealarm = Dvr.GetCamera(query["camera"]).Channels.FirstOrDefault(channel => channel.Id == query["channel"])?.Prealarm;
                    return new XElement("prealarm", prealarm == null ? null : new XAttribute("duration", prealarm));
                case "recording":
                    return new XElement("recording", new XAttribute("active", Dvr.GetCamera(query["camera"]).Channels.Count(Dvr.IsRecording) > 0));
                case "signal":
                    return new XElement("signal", new XAttribute("present", Dvr.GetChannel(query["channel"]).Signal));
                case "start-record":
                    var duration = query["duration"] == null ? (TimeSpan?)null : TimeSpan.FromMilliseconds(double.Parse(query["duration"], CultureInfo.InvariantCulture));
                    Dvr.StartRecord(query["camera"], query["channel"], duration);
                    return new XElement("ok");
                case "stop-record":
                    Dvr.StopRecord(query["channel"]);
                    return new XElement("ok");
                case "archives":
                    return new XElement("archives", Dvr.Channels.Where(channel => channel.ArchiveId != null).Select(channel =>
                        new XElement("archive", new XAttribute("id", channel.ArchiveId), new XAttribute("channel", channel.Id))));
                case "events":
                    var events = Dvr.GetEvents(double.Parse(query["from"], CultureInfo.InvariantCulture), int.Parse(query["count"], CultureInfo.InvariantCulture));
                    return new XElement("events", events.Select(item => new XElement("event", new XAttribute("timestamp", item.Timestamp), new XAttribute("kind", item.Kind),
                        new XAttribute("level", item.Level), item.Channel == null ? null : new XAttribute("channel", item.Channel), item.Text)));
                default:
                    throw new KeyNotFoundException($"No command {command}");
            }
        }
    }
}
