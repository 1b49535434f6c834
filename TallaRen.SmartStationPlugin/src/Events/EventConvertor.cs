/*
 * Converts DVR event data. It maps an event kind and severity level to an event type, converts
 * between DateTime and millisecond timestamps counted from the Unix epoch as invariant-culture
 * strings, and pages through the DVR's event feed in batches. BatchIterate uses the timestamp
 * conversions in both directions to advance its paging cursor.
 */
using TallaRen.SmartStationPlugin.Common;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.SDK.ExternalSystem;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TallaRen.SmartStationPlugin.Events
{
    public static class EventConvertor
    {
        internal static readonly DateTime StartUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region EEvent from level

        /// <summary>
        /// Levels 1, 2 and 4 map to information, warning and error; any other level, such as 0 or
        /// 3, counts as information.
        /// </summary>
        private static EEventType LevelChanEvent(int level)
        {
            switch (level)
            {
                case 1:
                    return EEventType.InformationChanEvt;
                case 2:
                    return EEventType.WarningChanEvt;
                case 4:
                    return EEventType.ErrorChanEvt;
                default:
                    return EEventType.InformationChanEvt;
            }
        }

        public static EEventType ConvertKind(string kind, int level)
        {
            // kind must be non-null. Matching is exact and case-sensitive, and an unknown kind
            // gives Error whatever the level.
            if (kind.Equals("channelav"))
            {
                return LevelChanEvent(level);
            }
            else if (kind.Equals("device"))
            {
                return LevelDeviceEvent(level);
            }
            return EEventType.Error;
        }

        private static EEventType LevelDeviceEvent(int level)
        {
            switch (level)
            {
                case 1:
                    return EEventType.InformationDevCanEvent;
                case 2:
                    return EEventType.WarningDevCanEvent;
                case 4:
                    return EEventType.ErrorDevCanEvent;
                default:
                    return EEventType.InformationDevCanEvent;
            }
        }
        #endregion

        #region Time converter
        public static DateTime ConvertFromTimestamp(string ts)
        {
            double ms;
            // Thousands separators are accepted, so "1,500" reads as 1500 ms, or 00:00:01.5 UTC on
            // the epoch date. Input that cannot be parsed yields the epoch itself.
            if (!Double.TryParse(ts, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ms))
                return StartUnixEpoch;
            return StartUnixEpoch + TimeSpan.FromMilliseconds(ms);
        }

        public static string ConvertToTimestamp(DateTime time)
        {
            // One second past the epoch gives "1000"; fractions of a millisecond stay in the
            // string.
            return (time - StartUnixEpoch).TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region Level parser
        public static int ParseLevel(string level)
        {
            int n;
            // Parses with the current culture. Anything that cannot be parsed, including null,
            // yields 0, which LevelChanEvent and LevelDeviceEvent treat as information.
            if (Int32.TryParse(level, out n))
                return n;
            return 0;
        }
        #endregion

        /// <summary>
        /// Lazily pulls batches starting at fromTime and keeps fetching while a batch comes back
        /// full. A batch shorter than batchSize, including an empty one, ends the sequence.
        /// </summary>
        internal static IEnumerable<SmartStationEvent> BatchIterate(this SmartStationXmlProxy proxy, DateTime fromTime, int batchSize)
        {
            var maxTime = fromTime;
            SmartStationEvent[] events;
            do
            {
                events = proxy.GetEvents(ConvertToTimestamp(maxTime), batchSize);
                TimexLog.Application.LogMessage($"Loaded events count = {events.Length}");

                // The cursor updates as each event is yielded, to the later of fromTime and that
                // event's timestamp. The next request therefore starts from the last event of the
                // batch.
                foreach (var evnt in events.Do(item => maxTime = Timex.Common.Others.Convertor.Max(fromTime, ConvertFromTimestamp(item.Timestamp))))
                    yield return evnt;
            }
            while (events.Length == batchSize);
        }
    }
}
