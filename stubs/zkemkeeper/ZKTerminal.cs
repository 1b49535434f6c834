// Stand-in for a ZK standalone terminal on the network, the device that the zkemkeeper SDK talks to. No terminal
// exists here: a ZKTerminal is plugged in at an address in this process and keeps its users (name, password,
// privilege, card, verify style, fingerprint and face templates, time zones), its time zones and the files sent to
// it (user photos). CZKEM objects connect to it by its address.
using System;
using System.Collections.Generic;
using System.Linq;

namespace zkemkeeper
{
    /// <summary>
    /// One user of a terminal with the data kept for him.
    /// </summary>
    public sealed class ZKUser
    {
        public string Name { get; internal set; }

        public string Password { get; internal set; }

        public int Privilege { get; internal set; }

        public bool Enabled { get; internal set; }

        public string CardNumber { get; internal set; }

        public int VerifyStyle { get; internal set; }

        /// <summary>
        /// Fingerprint templates by finger index.
        /// </summary>
        public Dictionary<int, string> Templates { get; } = new Dictionary<int, string>();

        /// <summary>
        /// Face templates by face index.
        /// </summary>
        public Dictionary<int, string> Faces { get; } = new Dictionary<int, string>();

        /// <summary>
        /// The indexes of the terminal's time zones the user may pass in.
        /// </summary>
        public List<int> TimeZones { get; internal set; } = new List<int>();
    }

    /// <summary>
    /// A simulated terminal, reached by the address it is plugged in at.
    /// </summary>
    public sealed class ZKTerminal
    {
        private static readonly Dictionary<string, ZKTerminal> Plugged = new Dictionary<string, ZKTerminal>();

        private int lostCommits;

        private bool crashSdk;

        private ZKTerminal()
        {
        }

        /// <summary>
        /// Users by enroll number.
        /// </summary>
        public Dictionary<string, ZKUser> Users { get; } = new Dictionary<string, ZKUser>();

        /// <summary>
        /// Time zones by index, each as the 7 day intervals of SetTZInfo.
        /// </summary>
        public Dictionary<int, string> TimeZones { get; } = new Dictionary<int, string>();

        /// <summary>
        /// Files sent to the terminal, by file name.
        /// </summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        /// <summary>
        /// False while an SDK has disabled the terminal (its keypad and sensor do not work).
        /// </summary>
        public bool Enabled { get; internal set; } = true;

        public int Restarts { get; private set; }

        /// <summary>
        /// The SDK connections open to the terminal.
        /// </summary>
        public int Connections { get; internal set; }

        /// <summary>
        /// Plugs in an empty terminal at the address (in place of one there before).
        /// </summary>
        public static ZKTerminal Plug(string ip, int port)
        {
            lock (Plugged)
            {
                return Plugged[ip + ":" + port] = new ZKTerminal();
            }
        }

        internal static ZKTerminal At(string ip, int port)
        {
            lock (Plugged)
            {
                ZKTerminal terminal;
                return Plugged.TryGetValue(ip + ":" + port, out terminal) ? terminal : null;
            }
        }

        /// <summary>
        /// The answers to the next count batch commits are lost on the network: the SDK reports the timeout (-100)
        /// and the batch is not applied.
        /// </summary>
        public void LoseBatchCommits(int count)
        {
            lostCommits = count;
        }

        /// <summary>
        /// The SDK object of the next call made to this terminal fails as a COM server that went away does: that
        /// call and every later one on the object throw.
        /// </summary>
        public void CrashSdk()
        {
            crashSdk = true;
        }

        internal bool TakeLostCommit()
        {
            return lostCommits > 0 && lostCommits-- > 0;
        }

        internal bool TakeCrash()
        {
            var crash = crashSdk;
            crashSdk = false;
            return crash;
        }

        /// <summary>
        /// Restarting drops every connection; the data stays.
        /// </summary>
        internal void Restart()
        {
            Restarts++;
            Connections = 0;
            Enabled = true;
        }

        internal ZKUser User(string enrollNumber)
        {
            ZKUser user;
            return Users.TryGetValue(enrollNumber, out user) ? user : null;
        }

        internal void RemoveTimeZone(int index)
        {
            TimeZones.Remove(index);
            foreach (var user in Users.Values)
            {
                user.TimeZones = user.TimeZones.Where(item => item != index).ToList();
            }
        }

        internal void RemoveUser(string enrollNumber)
        {
            Users.Remove(enrollNumber);
            Files.Remove(enrollNumber + ".jpg");
        }

        internal void ClearUsers()
        {
            Users.Keys.ToList().ForEach(RemoveUser);
        }
    }
}
