using System;

namespace TallaRen.Timex.SatelSdk.Data.Result
{
    /// <summary>
    /// A record of the panel's event log.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// The index that asks the panel for its newest event.
        /// </summary>
        internal const int Newest = 0xFFFFFF;

        private Event(byte[] record)
        {
            var now = DateTime.Now;
            // The record holds the year only as year mod 4: the event falls in the latest such year up to now.
            var year = now.Year - (now.Year % 4 - (record[0] >> 6) + 4) % 4;
            Time = new DateTime(year, record[2] >> 4, record[1] & 0x1F).AddMinutes((record[2] & 0x0F) << 8 | record[3]);
            Class = record[1] >> 5;
            Partition = record[4] >> 3;
            IsRestore = (record[4] & 0x04) != 0;
            Code = (record[4] & 0x03) << 8 | record[5];
            Source = record[6];
            Index = record[8] << 16 | record[9] << 8 | record[10];
        }

        /// <summary>
        /// Decodes the answer to a read of the event log; null when the record is empty (the log has no older event).
        /// </summary>
        internal static Event Parse(byte[] record)
        {
            return (record[0] & 0x20) == 0 ? null : new Event(record);
        }

        /// <summary>
        /// The record's index in the log; reading from it gives the next older record.
        /// </summary>
        public int Index { get; }

        public DateTime Time { get; }

        /// <summary>
        /// The event class: 0 zone and tamper alarms, 1 partition and expander alarms, 2 arming, disarming and alarm
        /// clearing, 3 zone bypasses, 4 access control, 5 troubles, 6 user functions, 7 system events.
        /// </summary>
        public int Class { get; }

        public int Code { get; }

        /// <summary>
        /// True when the event ends a state (a restore) rather than starts it.
        /// </summary>
        public bool IsRestore { get; }

        public int Partition { get; }

        /// <summary>
        /// The zone, user or output the event is about.
        /// </summary>
        public int Source { get; }
    }
}
