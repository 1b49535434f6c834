// Stand-in for the terminal that the MACI library talks to over the network. No terminal exists here: the
// stand-in COM classes work on a simulated terminal plugged in at an address (PlugIn), which keeps its
// user database with fingerprints, access schedules, settings registry (with the T&A key labels), clock and
// transaction log. When the environment variable MACI_TERMINALS names a folder, each terminal is kept in a
// file there, so that separate programs (a host run, the MaciTerminal front panel) see the same terminal.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Ralsalio.ValsaRen.Maci
{
    /// <summary>
    /// A terminal on the network, its data and what happens at its keypad and sensor.
    /// </summary>
    [Serializable]
    public sealed class SimulatedTerminal
    {
        /// <summary>
        /// How the terminal writes dates and times (log entries, criteria, its clock).
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public const string TnaModeKey = "time_and_attendance.tna_mode";
        public const string TnaExtendedModeKey = "time_and_attendance.tna_extended_mode";
        public const string KeyLabelPrefix = "time_and_attendance.key_label_";
        public const string AdminPasswordKey = "security.admin_password";

        private static readonly Dictionary<string, SimulatedTerminal> Plugged = new Dictionary<string, SimulatedTerminal>();
        private static readonly string Folder = Environment.GetEnvironmentVariable("MACI_TERMINALS");

        [NonSerialized] private BlockingCollection<byte[]> sensor = new BlockingCollection<byte[]>();
        [NonSerialized] private DateTime loaded;
        private readonly string address;

        private SimulatedTerminal(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Users by record id: their data fields and fingerprints.
        /// </summary>
        public Dictionary<string, Record> Users { get; } = new Dictionary<string, Record>();

        public List<Ma5gTransactionLogEntry> Log { get; } = new List<Ma5gTransactionLogEntry>();

        public Dictionary<uint, AccessSchedule> Schedules { get; } = new Dictionary<uint, AccessSchedule>();

        /// <summary>
        /// The settings registry: a key that is not here is a setting this terminal does not have.
        /// </summary>
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>
        {
            [TnaModeKey] = "0",
            [TnaExtendedModeKey] = "0",
            [AdminPasswordKey] = string.Empty
        };

        public TimeSpan ClockOffset { get; set; }

        public DateTime Now => DateTime.Now + this.ClockOffset;

        /// <summary>
        /// Plugs in the terminal at this address, or gives the one there.
        /// </summary>
        public static SimulatedTerminal PlugIn(string ip, int port)
        {
            lock (Plugged)
            {
                var terminal = Find(ip, port);
                if (terminal == null)
                {
                    terminal = Plugged[$"{ip}:{port}"] = new SimulatedTerminal($"{ip}:{port}");
                    terminal.Save();
                }
                return terminal;
            }
        }

        public static void Unplug(string ip, int port)
        {
            lock (Plugged)
            {
                Plugged.Remove($"{ip}:{port}");
                if (Folder != null)
                    File.Delete(PathOf($"{ip}:{port}"));
            }
        }

        /// <summary>
        /// The terminal at this address, as last saved by any program; null when none is plugged in.
        /// </summary>
        public static SimulatedTerminal Find(string ip, int port)
        {
            var address = $"{ip}:{port}";
            lock (Plugged)
            {
                Plugged.TryGetValue(address, out var terminal);
                if (Folder == null)
                    return terminal;
                var file = new FileInfo(PathOf(address));
                if (!file.Exists)
                    return null;
                if (terminal == null || file.LastWriteTimeUtc > terminal.loaded)
                {
                    using (var stream = file.OpenRead())
                        terminal = Plugged[address] = (SimulatedTerminal)new BinaryFormatter().Deserialize(stream);
                    terminal.sensor = new BlockingCollection<byte[]>();
                    terminal.loaded = file.LastWriteTimeUtc;
                }
                return terminal;
            }
        }

        /// <summary>
        /// A user identifies at the terminal (card or id on the keypad, and a finger when given) and
        /// chooses a T&A key; the control is written to the log. In T&A mode the key is logged, otherwise 0.
        /// </summary>
        public void Present(string userId, uint key, byte[] finger = null)
        {
            lock (this)
            {
                this.Users.TryGetValue(userId, out var user);
                var action = user == null ? LogAction.LOG_ACTION_USER_ID_NOT_IN_DB
                    : finger != null && !user.BioData.Any(bio => bio.GetData().SequenceEqual(finger)) ? LogAction.LOG_ACTION_BIOMETRIC_MISMATCH
                    : LogAction.LOG_ACTION_USER_CONTROL_SUCCESSFUL;
                this.Log.Add(new Ma5gTransactionLogEntry(this.Now.ToString(DateFormat), action, userId, this.Parameters[TnaModeKey] == "1" ? key : 0,
                    Text(user?.GetUserDataField("name")), Text(user?.GetUserDataField("first_name"))));
                this.Save();
            }
        }

        /// <summary>
        /// Lays a finger on the terminal's own sensor: the next acquisition reads this template.
        /// </summary>
        public void LayFinger(byte[] template) => this.sensor.Add(template);

        internal byte[] TakeFinger(uint timeoutSeconds) => this.sensor.TryTake(out var template, TimeSpan.FromSeconds(timeoutSeconds)) ? template : null;

        /// <summary>
        /// Keeps the terminal's data where other programs find it.
        /// </summary>
        public void Save()
        {
            if (Folder == null)
                return;
            lock (Plugged)
            {
                Directory.CreateDirectory(Folder);
                using (var stream = File.Create(PathOf(this.address)))
                    new BinaryFormatter().Serialize(stream, this);
                this.loaded = File.GetLastWriteTimeUtc(PathOf(this.address));
            }
        }

        internal static SimulatedTerminal Connected(string address)
        {
            var parts = address.Split(':');
            return Find(parts[0], int.Parse(parts[1])) ?? throw new COMException($"No terminal answers at {address}.");
        }

        private static string Text(byte[] value) => value == null ? null : Encoding.UTF8.GetString(value);

        private static string PathOf(string address) => Path.Combine(Folder, address.Replace(':', '_') + ".terminal");
    }
}
