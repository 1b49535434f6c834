// Stand-in for an ST-VR041EM access panel, a ZKTeco "pull" panel, as the PullSDK stand-in
// (plcommpro.c) reaches it: TCP on 127.0.0.1 for the calls of a connection, UDP on port 4370 for
// searches. It keeps the panel's parameters and tables (user, userauthorize, timezone, holiday,
// firstcard, multimcard, inoutfun, templatev10, fvtemplate, transaction), carries out the control
// operations (door outputs, normal-open state, alarms, restart) and logs an event in its transaction
// table for each remote opening and each card presented (Swipe).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PullPanel
{
    public sealed class PanelServer : IDisposable
    {
        public const int SearchPort = 4370;

        private const int ErrorPassword = -14;
        private const int ErrorUnknown = -100;

        /// <summary>
        /// The key fields of each table: a written row with the key of a kept one replaces it.
        /// </summary>
        private static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>
        {
            ["user"] = new[] { "Pin" },
            ["userauthorize"] = new[] { "Pin", "AuthorizeDoorId" },
            ["timezone"] = new[] { "TimezoneId" },
            ["holiday"] = new[] { "Holiday" },
            ["firstcard"] = new[] { "Pin", "DoorID" },
            ["multimcard"] = new[] { "Index" },
            ["inoutfun"] = new[] { "Index" },
            ["templatev10"] = new[] { "Pin", "FingerID" },
            ["fvtemplate"] = new[] { "Pin", "FingerID" },
            ["transaction"] = new string[0],
        };

        /// <summary>
        /// How many text arguments each call has; what follows them is a file's bytes.
        /// </summary>
        private static readonly Dictionary<string, int> ArgumentCounts = new Dictionary<string, int>
        {
            ["Connect"] = 1, ["GetDeviceParam"] = 1, ["SetDeviceParam"] = 1, ["ControlDevice"] = 5, ["SetDeviceData"] = 2,
            ["DeleteDeviceData"] = 2, ["GetDeviceDataCount"] = 2, ["GetDeviceData"] = 3, ["GetRTLog"] = 0, ["SetDeviceFileData"] = 1,
        };

        private readonly object sync = new object();
        private readonly Dictionary<string, List<Dictionary<string, string>>> tables =
            Keys.Keys.ToDictionary(item => item, item => new List<Dictionary<string, string>>());
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            ["~DeviceName"] = "ST-VR041EM", ["~SerialNumber"] = "VR041EM0001", ["FirmVer"] = "AC Ver 4.3.4",
            ["LockCount"] = "4", ["ReaderCount"] = "4", ["AuxInCount"] = "4", ["AuxOutCount"] = "4",
            ["IPAddress"] = "127.0.0.1", ["NetMask"] = "255.0.0.0", ["GATEIPAddress"] = "127.0.0.1",
            ["ComPwd"] = string.Empty, ["DeviceID"] = "1", ["RS232BaudRate"] = "38400", ["WiegandOutFormat"] = "0",
        };
        private readonly List<Socket> clients = new List<Socket>();
        private readonly TcpListener listener;
        private readonly UdpClient search;
        private TimeSpan clockOffset;
        private string pendingFirmware;
        private DateTime offlineUntil;

        public PanelServer(int port)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            this.Port = ((IPEndPoint)this.listener.LocalEndpoint).Port;
            this.search = new UdpClient();
            this.search.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            this.search.Client.Bind(new IPEndPoint(IPAddress.Any, SearchPort));
            new Thread(this.Accept) { IsBackground = true }.Start();
            new Thread(this.AnswerSearches) { IsBackground = true }.Start();
        }

        public int Port { get; }

        /// <summary>
        /// The door outputs by door: seconds they were opened for (255: kept open), 0 closed.
        /// </summary>
        public Dictionary<int, int> DoorOutputs { get; } = new Dictionary<int, int>();

        /// <summary>
        /// How many rows were written to each table.
        /// </summary>
        public Dictionary<string, int> RowsWritten { get; } = new Dictionary<string, int>();

        public int Restarts { get; private set; }

        public int AlarmsCleared { get; private set; }

        public string this[string parameter]
        {
            get { lock (this.sync) return this.parameters.TryGetValue(parameter, out var value) ? value : null; }
            set { lock (this.sync) this.parameters[parameter] = value; }
        }

        /// <summary>
        /// The rows of a table, each a copy of its fields.
        /// </summary>
        public List<Dictionary<string, string>> Rows(string table)
        {
            lock (this.sync)
            {
                return this.tables[table].Select(row => new Dictionary<string, string>(row)).ToList();
            }
        }

        /// <summary>
        /// A finger's vein template read at the panel's reader for a user.
        /// </summary>
        public void EnrollVein(string pin, int finger, string template)
        {
            lock (this.sync)
            {
                this.tables["fvtemplate"].RemoveAll(row => Value(row, "Pin") == pin && Value(row, "FingerID") == finger.ToString());
                this.tables["fvtemplate"].Add(new Dictionary<string, string> { ["Pin"] = pin, ["FingerID"] = finger.ToString(), ["Template"] = template });
            }
        }

        /// <summary>
        /// A card presented at a door's reader: the user with that card passes (event 0) when one
        /// of their door rights covers the door, else the panel denies (event 27). It is logged at the
        /// given time (UTC, by default now) on the panel's clock.
        /// </summary>
        public void Swipe(string card, int door, DateTime? at = null)
        {
            lock (this.sync)
            {
                var user = this.tables["user"].FirstOrDefault(row => row.TryGetValue("CardNo", out var value) && value == card);
                var pin = user?["Pin"] ?? "0";
                // The real panel also checks the time zone of the user's door right
                // (AuthorizeTimezoneId) against its clock before it lets a card through. This stub
                // looks only at the door bit in AuthorizeDoorId, so the time zones and holidays
                // written to its tables never change whether a card passes.
                var allowed = user != null && this.tables["userauthorize"].Any(row => row["Pin"] == pin && (Number(row, "AuthorizeDoorId") & (1 << (door - 1))) != 0);
                this.Log(pin, card, door, allowed ? 0 : 27, 4, at);
            }
        }

        public void Dispose()
        {
            this.listener.Stop();
            this.search.Close();
            lock (this.clients)
            {
                this.clients.ForEach(item => item.Close());
            }
        }

        private void Accept()
        {
            while (true)
            {
                Socket client;
                try
                {
                    client = this.listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }

                if (DateTime.UtcNow < this.offlineUntil)
                {
                    client.Close();
                    continue;
                }

                lock (this.clients)
                {
                    this.clients.Add(client);
                }

                new Thread(() => this.Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(Socket client)
        {
            try
            {
                using (var stream = new NetworkStream(client, true))
                {
                    var header = new byte[4];
                    while (ReadAll(stream, header))
                    {
                        var request = new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 0))];
                        if (!ReadAll(stream, request))
                        {
                            return;
                        }

                        var answer = this.Answer(request, out var result);
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(result)), 0, 4);
                        stream.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(bytes.Length)), 0, 4);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (this.clients)
                {
                    this.clients.Remove(client);
                }
            }
        }

        private string Answer(byte[] request, out int result)
        {
            var fields = new List<string>();
            var start = 0;
            for (var index = 0; index < request.Length && (fields.Count == 0 || fields.Count <= (ArgumentCounts.TryGetValue(fields[0], out var count) ? count : 0)); index++)
            {
                if (request[index] == 0)
                {
                    fields.Add(Encoding.UTF8.GetString(request, start, index - start));
                    start = index + 1;
                }
            }

            var file = request.Skip(start).ToArray();
            lock (this.sync)
            {
                result = 0;
                switch (ArgumentCounts.ContainsKey(fields[0]) ? fields[0] : string.Empty)
                {
                    // The real Connect string also carries protocol, address, port and timeout.
                    // This stub reads only the passwd entry, and a missing entry counts as an
                    // empty password.
                    case "Connect":
                        var password = Split(fields[1], ',').FirstOrDefault(item => item.StartsWith("passwd=")) ?? "passwd=";
                        result = password.Substring(7) == (this.parameters["ComPwd"] ?? string.Empty) ? 0 : ErrorPassword;
                        return string.Empty;
                    case "GetDeviceParam":
                        this.parameters["DateTime"] = Encode(DateTime.UtcNow + this.clockOffset).ToString();
                        return string.Join(",", Split(fields[1], ',').Select(name => $"{name}={(this.parameters.TryGetValue(name, out var value) ? value : string.Empty)}"));
                    case "SetDeviceParam":
                        foreach (var item in Split(fields[1], ',').Select(item => item.Split(new[] { '=' }, 2)))
                        {
                            this.parameters[item[0]] = item.Length > 1 ? item[1] : string.Empty;
                            if (item[0] == "DateTime")
                            {
                                this.clockOffset = Decode(int.Parse(item[1])) - DateTime.UtcNow;
                            }
                        }

                        return string.Empty;
                    case "ControlDevice":
                        var numbers = fields.Skip(1).Select(int.Parse).ToArray();
                        return this.Control(numbers, out result);
                    case "SetDeviceData":
                        foreach (var row in Split(fields[2], '\n').Select(Row))
                        {
                            var table = this.tables[fields[1]];
                            table.RemoveAll(item => Keys[fields[1]].Length > 0 && Keys[fields[1]].All(key => Value(item, key) == Value(row, key)));
                            table.Add(row);
                            this.RowsWritten[fields[1]] = (this.RowsWritten.TryGetValue(fields[1], out var written) ? written : 0) + 1;
                        }

                        return string.Empty;
                    case "DeleteDeviceData":
                        var conditions = Split(fields[2], '\n').Select(Row).ToList();
                        result = this.tables[fields[1]].RemoveAll(row => conditions.Count == 0 || conditions.Any(condition => Fits(row, condition)));
                        return string.Empty;
                    case "GetDeviceDataCount":
                        result = this.Select(fields[1], fields.Count > 2 ? fields[2] : string.Empty).Count;
                        return string.Empty;
                    case "GetDeviceData":
                        var rows = this.Select(fields[1], fields[3]);
                        var names = fields[2] == "*" || fields[2] == string.Empty
                            ? rows.SelectMany(row => row.Keys).Distinct().ToList()
                            : Split(fields[2], '\t').ToList();
                        result = rows.Count;
                        return string.Join("\r\n", new[] { string.Join(",", names) }.Concat(rows.Select(row => string.Join(",", names.Select(name => Value(row, name))))));
                    // The real panel's GetRTLog hands back the door and event records that
                    // happened since the last call. This stub always answers with no records, so
                    // the events that Swipe and remote openings add reach a caller only through
                    // GetDeviceData on the transaction table.
                    case "GetRTLog":
                        return string.Empty;
                    // The real call uploads the file under the name given in its first argument,
                    // and a firmware upload carries the panel's firmware image. This stub ignores
                    // the file name. It only looks through the bytes as text for a line starting
                    // "FirmVer=", keeps that version for the next restart, and fails with
                    // ErrorUnknown when no such line is there.
                    case "SetDeviceFileData":
                        var text = Encoding.UTF8.GetString(file);
                        var version = Split(text, '\n').Select(line => line.Trim()).FirstOrDefault(line => line.StartsWith("FirmVer="));
                        this.pendingFirmware = version?.Substring(8);
                        result = version == null ? ErrorUnknown : 0;
                        return string.Empty;
                    default:
                        result = ErrorUnknown;
                        return string.Empty;
                }
            }
        }

        private string Control(int[] numbers, out int result)
        {
            result = 0;
            switch (numbers[0])
            {
                case 1:
                    // In the real ControlDevice output operation, an address type of 1 drives a
                    // door lock and 2 drives an auxiliary output. This stub acts only on door
                    // outputs and does nothing for auxiliary outputs, though it still reports
                    // success.
                    if (numbers[2] == 1)
                    {
                        this.DoorOutputs[numbers[1]] = numbers[3];
                        if (numbers[3] > 0)
                        {
                            this.Log("0", string.Empty, numbers[1], 8, 200);
                        }
                    }

                    break;
                case 2:
                    // The real cancel-alarm operation clears the panel's alarm state. This stub
                    // keeps no alarm state and only counts the calls.
                    this.AlarmsCleared++;
                    break;
                case 3:
                    this.Restarts++;
                    if (this.pendingFirmware != null)
                    {
                        this.parameters["FirmVer"] = this.pendingFirmware;
                        this.pendingFirmware = null;
                    }

                    this.offlineUntil = DateTime.UtcNow.AddSeconds(1);
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        Thread.Sleep(100);
                        lock (this.clients)
                        {
                            this.clients.ToList().ForEach(item => item.Close());
                        }
                    });
                    break;
                case 4:
                    this.parameters[$"Door{numbers[1]}NormalOpen"] = numbers[2].ToString();
                    break;
                default:
                    result = ErrorUnknown;
                    break;
            }

            return string.Empty;
        }

        private List<Dictionary<string, string>> Select(string table, string filter)
        {
            var condition = Row(filter);
            return this.tables[table].Where(row => Fits(row, condition)).ToList();
        }

        private void Log(string pin, string card, int door, int eventType, int verified, DateTime? at = null)
        {
            this.tables["transaction"].Add(new Dictionary<string, string>
            {
                ["Cardno"] = card, ["Pin"] = pin, ["Verified"] = verified.ToString(), ["DoorID"] = door.ToString(),
                ["EventType"] = eventType.ToString(), ["InOutState"] = "0", ["Time_second"] = Encode((at ?? DateTime.UtcNow) + this.clockOffset).ToString()
            });
        }

        private void AnswerSearches()
        {
            while (true)
            {
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var text = Encoding.UTF8.GetString(this.search.Receive(ref from));
                    string answer;
                    lock (this.sync)
                    {
                        if (text.StartsWith("modify "))
                        {
                            Split(text.Substring(7), ',').Select(item => item.Split(new[] { '=' }, 2)).Where(item => item[0] == "IPAddress" || item[0] == "NetMask" || item[0] == "GATEIPAddress")
                                .ToList().ForEach(item => this.parameters[item[0]] = item[1]);
                        }

                        answer = $"MAC=00:17:61:00:00:{this.Port % 256:X2},IP={this.parameters["IPAddress"]},NetMask={this.parameters["NetMask"]},GATEIPAddress={this.parameters["GATEIPAddress"]},SN={this.parameters["~SerialNumber"]},Device={this.parameters["~DeviceName"]},Ver={this.parameters["FirmVer"]},Port={this.Port}";
                    }

                    var bytes = Encoding.UTF8.GetBytes(answer);
                    this.search.Send(bytes, bytes.Length, from);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private static bool ReadAll(Stream stream, byte[] buffer)
        {
            for (var read = 0; read < buffer.Length;)
            {
                var count = stream.Read(buffer, read, buffer.Length - read);
                if (count <= 0)
                {
                    return false;
                }

                read += count;
            }

            return true;
        }

        private static IEnumerable<string> Split(string text, char separator) => text.Split(separator).Select(item => item.TrimEnd('\r')).Where(item => item.Length > 0);

        private static Dictionary<string, string> Row(string text) =>
            Split(text, '\t').Select(item => item.Split(new[] { '=' }, 2)).ToDictionary(item => item[0], item => item.Length > 1 ? item[1] : string.Empty);

        private static bool Fits(Dictionary<string, string> row, Dictionary<string, string> condition) => condition.All(item => Value(row, item.Key) == item.Value);

        private static string Value(Dictionary<string, string> row, string name) => row.TryGetValue(name, out var value) ? value : string.Empty;

        private static int Number(Dictionary<string, string> row, string name) => int.TryParse(Value(row, name), out var value) ? value : 0;

        /// <summary>
        /// The panel's time: seconds in a calendar of 31-day months from 2000.
        /// </summary>
        private static int Encode(DateTime time) =>
            ((((time.Year - 2000) * 12 + time.Month - 1) * 31 + time.Day - 1) * 24 + time.Hour) * 3600 + time.Minute * 60 + time.Second;

        private static DateTime Decode(int time)
        {
            var days = time / 86400;
            return new DateTime(2000 + days / 372, days % 372 / 31 + 1, days % 31 + 1).AddSeconds(time % 86400);
        }
    }
}
