/*
 * Holds a numbered time-of-day interval whose Start and Stop setters throw if a value would put
 * the start after the stop, once both ends have been set. The order check packs hours, minutes and
 * seconds into one integer through LinearizeTimeSpan. The static helper NormalizeTimeSpans turns
 * any pair whose start is not before its stop into one that runs to 23:59:59.
 */
using System;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents the time period of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class TimeInterval
    {
        /// <summary>
        /// TimeSpan.MinValue marks an end as not set yet. The setters skip the order check while
        /// the other end still holds it, so whichever end is set first may take any value.
        /// </summary>
        private TimeSpan start = TimeSpan.MinValue;
        private TimeSpan stop = TimeSpan.MinValue;

        /// <summary>
        /// Interval number.
        /// </summary>
        public ushort Number { get; set; }

        /// <summary>
        /// Interval start.
        /// </summary>
        public TimeSpan Start
        {
            get { return start; }
            set
            {
                if (stop != TimeSpan.MinValue)
                {
                    var linearizeStop = LinearizeTimeSpan(stop);
                    var linearizeStart = LinearizeTimeSpan(value);

                    // Equal start and stop pass; only a start strictly later than the stop throws
                    // GalvoLorException.
                    if (linearizeStop < linearizeStart)
                        throw new GalvoLorException(EErrors.InternalSdkError);
                }

                start = value;
            }
        }

        /// <summary>
        /// Interval end.
        /// </summary>
        public TimeSpan Stop
        {
            get { return stop; }
            set
            {
                if (start != TimeSpan.MinValue)
                {
                    var linearizeStart = LinearizeTimeSpan(start);
                    var linearizeStop = LinearizeTimeSpan(value);

                    if (linearizeStart > linearizeStop)
                        throw new GalvoLorException(EErrors.InternalSdkError);
                }

                stop = value;
            }
        }

        private static uint LinearizeTimeSpan(TimeSpan ts)
        {
            // Packs hours into bits 12 to 16, minutes into bits 6 to 11 and seconds into bits 0 to
            // 5, so numeric order follows time-of-day order; 08:30:15 gives 32768 + 1920 + 15 =
            // 34703. Days and milliseconds are dropped, so 1.02:00:00 packs the same as 02:00:00.
            return (uint)(((ts.Hours & 0x1F) << 12) | ((ts.Minutes & 0x3F) << 6) | ts.Seconds & 0x3F);
        }

        public static Tuple<TimeSpan, TimeSpan> NormalizeTimeSpans(TimeSpan start,
                                                                   TimeSpan stop)
        {
            var linearizeStart = LinearizeTimeSpan(start);
            var linearizeStop = LinearizeTimeSpan(stop);

            // A start at or after the stop, such as 22:00 to 06:00 or 08:00 to 08:00, keeps the
            // start and replaces the stop with 23:59:59. The start is returned unchanged in both
            // branches.
            if (linearizeStart >= linearizeStop)
                return new Tuple<TimeSpan, TimeSpan>(start, new TimeSpan(23, 59, 59));

            return new Tuple<TimeSpan, TimeSpan>(start, stop);
        }

        private bool Equals(TimeInterval other)
        {
            // Equality uses the full TimeSpan values, days and milliseconds included, not the
            // packed form used for the order check.
            return Number == other.Number && Start.Equals(other.Start) && Stop.Equals(other.Stop);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var i = obj as TimeInterval;
            return i != null && Equals(i);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (((Number.GetHashCode()*397) ^ Start.GetHashCode())*397) ^ Stop.GetHashCode();
            }
        }

        public static bool operator ==(TimeInterval left,
                                       TimeInterval right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TimeInterval left,
                                       TimeInterval right)
        {
            return !Equals(left, right);
        }
    }
}
