/*
 * Holds a numbered time zone as eight lists of ushort values: one per weekday plus one for
 * holidays, with the element type matching TimeInterval.Number. The lists are created in the
 * constructor and exposed without setters, so callers add to them in place. Equality compares the
 * number and each list through static object.Equals. GetHashCode chains the number and the eight
 * list hashes with multiply-by-397 and XOR, in the same Monday-to-Holiday order.
 */
using System;
using System.Collections.Generic;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents the time zone of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class TimeZone
    {
        /// <summary>
        /// Never time zone number.
        /// </summary>
        public const byte NeverTimeZoneReservedNumber = 0;

        /// <summary>
        /// Initializes instance.
        /// </summary>
        public TimeZone()
        {
            // All eight lists start empty here. Because the properties have no setters, these are
            // the only list instances the zone holds, and none is null for an instance built by
            // this constructor.
            MondayIntervals = new CustomList<ushort>();
            TuesdayIntervals = new CustomList<ushort>();
            WednesdayIntervals = new CustomList<ushort>();
            ThursdayIntervals = new CustomList<ushort>();
            FridayIntervals = new CustomList<ushort>();
            SaturdayIntervals = new CustomList<ushort>();
            SundayIntervals = new CustomList<ushort>();
            HolidayIntervals = new CustomList<ushort>();
        }

        /// <summary>
        /// Time zone number.
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Monday intervals.
        /// </summary>
        public List<ushort> MondayIntervals { get; }

        /// <summary>
        /// Tuesday intervals.
        /// </summary>
        public List<ushort> TuesdayIntervals { get; }

        /// <summary>
        /// Wednesday intervals.
        /// </summary>
        public List<ushort> WednesdayIntervals { get; }

        /// <summary>
        /// Thursday intervals.
        /// </summary>
        public List<ushort> ThursdayIntervals { get; }

        /// <summary>
        /// Friday intervals.
        /// </summary>
        public List<ushort> FridayIntervals { get; }

        /// <summary>
        /// Saturday intervals.
        /// </summary>
        public List<ushort> SaturdayIntervals { get; }

        /// <summary>
        /// Sunday intervals.
        /// </summary>
        public List<ushort> SundayIntervals { get; }

        /// <summary>
        /// Holiday intervals.
        /// </summary>
        public List<ushort> HolidayIntervals { get; }

        private bool Equals(TimeZone other)
        {
            // Each list pair goes through object.Equals, which calls the list's own Equals.
            // Whether zones with equal entries in distinct list instances match therefore depends
            // on how that list type defines equality; the && chain stops at the first mismatch.
            return Number == other.Number &&
                   Equals(MondayIntervals, other.MondayIntervals) &&
                   Equals(TuesdayIntervals, other.TuesdayIntervals) &&
                   Equals(WednesdayIntervals, other.WednesdayIntervals) &&
                   Equals(ThursdayIntervals, other.ThursdayIntervals) &&
                   Equals(FridayIntervals, other.FridayIntervals) &&
                   Equals(SaturdayIntervals, other.SaturdayIntervals) &&
                   Equals(SundayIntervals, other.SundayIntervals) &&
                   Equals(HolidayIntervals, other.HolidayIntervals);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var i = obj as TimeZone;
            // Any argument that is not a TimeZone makes the as-cast yield null, so the result is
            // false rather than an exception.
            return i != null && Equals(i);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the byte number, whose hash is the value itself. For example, zone 3
                // gives 3, then 3*397 = 1191, which is XORed with the Monday list's hash.
                var hashCode = Number.GetHashCode();
                // The ?. and ?? give 0 for a null list so hashing does not throw, though the
                // constructor already fills every list.
                hashCode = (hashCode*397) ^ (MondayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (TuesdayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (WednesdayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (ThursdayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (FridayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (SaturdayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (SundayIntervals?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (HolidayIntervals?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(TimeZone left,
                                       TimeZone right)
        {
            // Two nulls compare equal and one null compares unequal; otherwise the Equals override
            // decides.
            return Equals(left, right);
        }

        public static bool operator !=(TimeZone left,
                                       TimeZone right)
        {
            return !Equals(left, right);
        }
    }
}
