/*
 * Two containers that Newtonsoft.Json can serialize: TransactionInfo pairs one
 * LatestDataTransaction of per-terminal collections with an int-to-int state map and a success
 * flag.
 */
namespace TallaRen.Timex.PullZKPlugin.PullZKDataManager
{
    using static TallaRen.Timex.PullZKPlugin.Device.Device;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    [JsonObject]
    internal sealed class LatestDataTransaction
    {
        public LatestDataTransaction()
        {
            // Every collection starts empty rather than null, so callers can add to them at once;
            // the public setters can still replace them.
            this.TerminalUsers = new Dictionary<int, User>();
            this.TerminalUsersauthorize = new HashSet<Userauthorize>();
            this.TerminalHolidays = new List<string>();
            this.TerminalVremennieZoni = new HashSet<string>();
            this.TerminalFirstCardOpenDoor = new List<string>();
        }

        public List<string> TerminalFirstCardOpenDoor { get; set; }

        public List<string> TerminalHolidays { get; set; }

        /// <summary>
        /// Keyed by int: Add throws on a repeated key, while the indexer overwrites.
        /// </summary>
        public Dictionary<int, User> TerminalUsers { get; set; }

        /// <summary>
        /// Duplicates are judged by Userauthorize's own equality, which is reference equality
        /// unless that type overrides it.
        /// </summary>
        public HashSet<Userauthorize> TerminalUsersauthorize { get; set; }

        public HashSet<string> TerminalVremennieZoni { get; set; }
    }

    internal sealed class TransactionInfo
    {
        public TransactionInfo()
        {
            this.DataTransaction = new LatestDataTransaction();
            this.IOStatesDict = new Dictionary<int, int>();
        }

        public LatestDataTransaction DataTransaction { get; set; }
        
        /// <summary>
        /// Get-only, so the constructor's dictionary is never swapped out, though its entries can
        /// change.
        /// </summary>
        public Dictionary<int, int> IOStatesDict { get; }

        /// <summary>
        /// Stays false until something sets it.
        /// </summary>
        public bool WasTransactionSucceeded { get; set; }
    }
}
