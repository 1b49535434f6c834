using System;
using System.Collections.Generic;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents the accrss point of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class Door
    {
        /// <summary>
        /// Cap on reader rules. It is not enforced by the constructor or by the ReaderRules list
        /// shown here.
        /// </summary>
        internal const int MaxRulesCount = 8;

        /// <summary>
        /// Indicates that the option is not used.
        /// </summary>
        public const byte NotUsed = 255;

        /// <summary>
        /// The value to convert from 1/10 of second to milliseconds.
        /// </summary>
        public const int FactorTimeMilliseconds = 100;

        /// <summary>
        /// Initializes instance.
        /// </summary>
        public Door()
        {
            // The reader and input fields start as NotUsed (255), so an unset door refers to no
            // reader or input instead of number 0.
            ReaderRules = new CustomList<byte>();
            ReaderNumber = NotUsed;
            Reader2Number = NotUsed;
            DoorSensorInputNumber = NotUsed;
            ExitInputNumber = NotUsed;
        }

        /// <summary>
        /// Initializes instance.
        /// </summary>
        /// <param name="readerRules">Reader rules.</param>
        public Door(IEnumerable<byte> readerRules) : this()
        { 
            // Calls this() first, so the list exists before the rules are added. A null argument
            // makes AddRange throw ArgumentNullException.
            ReaderRules.AddRange(readerRules);
        }

        /// <summary>
        /// Access point number.
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Time to unblock access while entering. Value given in 1/10 of second.
        /// </summary>
        public int UnblockInterval { get; set; }

        /// <summary>
        /// Additional time to unblock access for supervisor mode. Value given in 1/10 of second.
        /// </summary>
        public int UnblockIntervalAdditional { get; set; }

        /// <summary>
        /// Time to unblock access while leaving. Value given in 1/10 of second.
        /// </summary>
        public int LeftOpen { get; set; }

        /// <summary>
        /// Additional time to unblock access for supervisor mode while leaving. Value given in 1/10 of second.
        /// </summary>
        public int LeftOpenAdditional { get; set; }

        /// <summary>
        /// First card unblock.
        /// </summary>
        public bool IsFirstCardUnblock { get; set; }

        /// <summary>
        /// Gate operation mode.
        /// </summary>
        public bool IsGate { get; set; }

        /// <summary>
        /// "Work on assignment" mode.
        /// </summary>
        public bool IsZpp { get; set; }

        /// <summary>
        /// Unblock accesss while entering by time zone sсhedule.
        /// </summary>
        public bool IsUnblockByTimeZone { get; set; }

        /// <summary>
        /// Block accesss while entering by time zone sсhedule.
        /// </summary>
        public bool IsBlockByTimeZone { get; set; }

        /// <summary>
        /// Number of the timezone to unblock while entering.
        /// </summary>
        public byte UnblockTimeZone { get; set; }

        /// <summary>
        /// Number of the timezone to block while entering.
        /// </summary>
        public byte BlockTimeZone { get; set; }

        /// <summary>
        /// Number of the reader to enter.
        /// </summary>
        public byte ReaderNumber { get; set; }

        /// <summary>
        /// Number of the reader to leave.
        /// </summary>
        public byte Reader2Number { get; set; }

        /// <summary>
        /// Timeout for pin of the card. Value given in seconds.
        /// </summary>
        public byte TimeoutPin { get; set; }

        /// <summary>
        /// Number of the input for door sensor.
        /// </summary>
        public byte DoorSensorInputNumber { get; set; }

        /// <summary>
        /// Number of the input for exit switch.
        /// </summary>
        public byte ExitInputNumber { get; set; }

        /// <summary>
        /// Readers list that can enter with particular reader rules.
        /// </summary>
        public List<byte> ReaderRules { get; }

        /// <summary>
        /// Time zone for the first card unblock.
        /// </summary>
        public byte FirstCardUnblockTimeZone { get; set; }

        /// <summary>
        /// Reset counter for the first card unblock on midnight.
        /// </summary>
        public byte FirstCardUnblockResetCount { get; set; }

        /// <summary>
        /// Every property takes part, including the reader rules through the list's own Equals. The
        /// timing values are in tenths of a second, so 50 means 5000 ms with
        /// FactorTimeMilliseconds.
        /// </summary>
        private bool Equals(Door other)
        {
            return Number == other.Number &&
                   UnblockInterval == other.UnblockInterval &&
                   UnblockIntervalAdditional == other.UnblockIntervalAdditional &&
                   LeftOpen == other.LeftOpen &&
                   LeftOpenAdditional == other.LeftOpenAdditional &&
                   IsFirstCardUnblock == other.IsFirstCardUnblock &&
                   IsGate == other.IsGate &&
                   IsZpp == other.IsZpp &&
                   IsUnblockByTimeZone == other.IsUnblockByTimeZone &&
                   IsBlockByTimeZone == other.IsBlockByTimeZone &&
                   UnblockTimeZone == other.UnblockTimeZone &&
                   BlockTimeZone == other.BlockTimeZone &&
                   ReaderNumber == other.ReaderNumber &&
                   Reader2Number == other.Reader2Number &&
                   TimeoutPin == other.TimeoutPin &&
                   DoorSensorInputNumber == other.DoorSensorInputNumber &&
                   ExitInputNumber == other.ExitInputNumber &&
                   Equals(ReaderRules, other.ReaderRules) &&
                   FirstCardUnblockTimeZone == other.FirstCardUnblockTimeZone &&
                   FirstCardUnblockResetCount == other.FirstCardUnblockResetCount;
        }

        /// <summary>
        /// Returns false for null and true for the same reference. Otherwise the object must be a
        /// Door.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            var i = obj as Door;
            return i != null && Equals(i);
        }

        /// <summary>
        /// Mirrors the field order of Equals. Any new field needs adding to both methods.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Number.GetHashCode();
                hashCode = (hashCode*397) ^ UnblockInterval;
                hashCode = (hashCode*397) ^ UnblockIntervalAdditional;
                hashCode = (hashCode*397) ^ LeftOpen;
                hashCode = (hashCode*397) ^ LeftOpenAdditional;
                hashCode = (hashCode*397) ^ IsFirstCardUnblock.GetHashCode();
                hashCode = (hashCode*397) ^ IsGate.GetHashCode();
                hashCode = (hashCode*397) ^ IsZpp.GetHashCode();
                hashCode = (hashCode*397) ^ IsUnblockByTimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ IsBlockByTimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ UnblockTimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ BlockTimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ ReaderNumber.GetHashCode();
                hashCode = (hashCode*397) ^ Reader2Number.GetHashCode();
                hashCode = (hashCode*397) ^ TimeoutPin.GetHashCode();
                hashCode = (hashCode*397) ^ DoorSensorInputNumber.GetHashCode();
                hashCode = (hashCode*397) ^ ExitInputNumber.GetHashCode();
                // The null branch is defensive only, because the constructor always sets
                // ReaderRules.
                hashCode = (hashCode*397) ^ (ReaderRules != null ? ReaderRules.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ FirstCardUnblockTimeZone.GetHashCode();
                hashCode = (hashCode*397) ^ FirstCardUnblockResetCount.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Null-aware through static object.Equals.
        /// </summary>
        public static bool operator ==(Door left,
                                       Door right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Door left,
                                       Door right)
        {
            return !Equals(left, right);
        }
    }
}
