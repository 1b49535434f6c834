// Stand-in for the MACI library's log classes: the simulated terminal's transaction log read through a
// log proxy with criteria (a date range), and its entries as the terminal's class writes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralsalio.ValsaRen.Maci
{
    public class LogProxy
    {
        private readonly string address;

        internal LogProxy(string address)
        {
            this.address = address;
        }

        public void EraseLog()
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
            {
                terminal.Log.Clear();
                terminal.Save();
            }
        }

        /// <summary>
        /// The entries that the criteria's date range (each end optional, both included) takes, with all
        /// their fields.
        /// </summary>
        public LogInterpreter RetrieveLogs(Criteria value, string[] fields_to_return)
        {
            var terminal = SimulatedTerminal.Connected(this.address);
            lock (terminal)
                return new LogInterpreter(terminal.Log.Where(entry => value.Takes(Parse(entry.GetDate()))).ToList());
        }

        internal static DateTime Parse(string date) => DateTime.ParseExact(date, SimulatedTerminal.DateFormat, CultureInfo.InvariantCulture);
    }

    public class Criteria
    {
        private OperationLogFilter filter;
        private string dateFrom;
        private string dateTo;

        public void SetFilter(OperationLogFilter value) => this.filter = value;

        public void SetDateFrom(string value) => this.dateFrom = value;

        public void SetDateTo(string value) => this.dateTo = value;

        internal bool Takes(DateTime date) => this.filter != OperationLogFilter.DATE_TIME
            || (this.dateFrom == null || date >= LogProxy.Parse(this.dateFrom)) && (this.dateTo == null || date <= LogProxy.Parse(this.dateTo));
    }

    public class LogInterpreter
    {
        private readonly List<Ma5gTransactionLogEntry> entries;

        internal LogInterpreter(List<Ma5gTransactionLogEntry> entries)
        {
            this.entries = entries;
        }

        public LogIterator Iterator() => new LogIterator(this.entries);
    }

    public class LogIterator : ItemIterator<LogEntry>
    {
        internal LogIterator(IEnumerable<LogEntry> entries) : base(entries)
        {
        }
    }

    [Serializable]
    public abstract class LogEntry
    {
        public abstract EntryType GetLogEntryType();
    }

    /// <summary>
    /// A control at a terminal of the newer class: when, who, with which T&A key and what came of it.
    /// </summary>
    [Serializable]
    public sealed class Ma5gTransactionLogEntry : LogEntry, IMa5gTransactionLogEntry
    {
        private readonly string date;
        private readonly LogAction action;
        private readonly string userId;
        private readonly uint pressedKey;
        private readonly string name;
        private readonly string firstName;

        internal Ma5gTransactionLogEntry(string date, LogAction action, string userId, uint pressedKey, string name, string firstName)
        {
            this.date = date;
            this.action = action;
            this.userId = userId;
            this.pressedKey = pressedKey;
            this.name = name;
            this.firstName = firstName;
        }

        public override EntryType GetLogEntryType() => EntryType.MA5G_ENTRY;

        public LogAction GetAction() => this.action;

        public byte[] GetActionData() => new byte[0];

        public OperationLogStatus GetActionStatus() => this.action == LogAction.LOG_ACTION_USER_CONTROL_SUCCESSFUL ? OperationLogStatus.ACTION_PASS : OperationLogStatus.ACTION_FAIL;

        public uint GetChannel() => 0;

        public string GetCsn() => string.Empty;

        public string GetDate() => this.date;

        public uint GetDurationInSeconds() => 0;

        public uint GetErrorCode() => 0;

        public string GetFirstName() => this.firstName;

        public uint GetJobCode() => 0;

        public uint GetMatchBiometricId() => 0;

        public long GetMatchingScore() => 0;

        public string GetName() => this.name;

        public byte[] GetPicture() => null;

        public uint GetPressedKey() => this.pressedKey;

        public string GetUserId() => this.userId;

        public uint GetUserRole() => 0;
    }
}
