using System;

namespace TallaRen.GalvoLor.Data
{
    /// <summary>
    /// Represents an input of Melradex controller.
    /// </summary>
    [Serializable]
    public sealed class Input
    {
        /// <summary>
        /// Minimum activation level on 1 kΩ resistor. Value given in millivolts.
        /// </summary>
        public const ushort EventMinLevelOn1kOhm = 700;

        /// <summary>
        /// Maximum activation level on 1 kΩ resistor. Value given in millivolts.
        /// </summary>
        public const ushort EventMaxLevelOn1kOhm = 1300;

        /// <summary>
        /// Minimum normal level on 1 kΩ resistor. Value given in millivolts.
        /// </summary>
        public const ushort NormalMinLevelOn1kOhm = 1700;

        /// <summary>
        /// Maximum normal level on 1 kΩ resistor Value given in millivolts.
        /// </summary>
        public const ushort NormalMaxLevelOn1kOhm = 2500;

        /// <summary>
        /// Default level of lines without resistor. Value given in millivolts.
        /// </summary>
        public const ushort DefaultUncontrolLevel = 500;

        /// <summary>
        /// Default debounce. Value given in 20 milliseconds factors.
        /// </summary>
        public const int DefaultDebounce = 6;

        /// <summary>
        /// Initializes instance and sets default values.
        /// </summary>
        public Input()
        {
            // Every level starts from the 1 kΩ resistor ranges, so a new input is a supervised
            // line until these are changed.
            EventMinLevel = EventMinLevelOn1kOhm;
            EventMaxLevel = EventMaxLevelOn1kOhm;
            NormalMinLevel = NormalMinLevelOn1kOhm;
            NormalMaxLevel = NormalMaxLevelOn1kOhm;
            UncontrolLevel = DefaultUncontrolLevel;
            // Line control is on by default, so UncontrolLevel only matters once IsControl is
            // cleared.
            IsControl = true;
            // Written as the literal 6, not DefaultDebounce, so changing that constant does not
            // change this default. Six steps of 20 ms give 120 ms.
            Debounce = 6;
        }

        /// <summary>
        /// Input number.
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Type of the input.
        /// </summary>
        public EType Type { get; set; }

        /// <summary>
        /// Polarity type of the input.
        /// </summary>
        public EPolarityType PolarityType { get; set; }
        
        /// <summary>
        /// Minimum event level. Value given in millivolts.
        /// </summary>
        public ushort EventMinLevel { get; set; }

        /// <summary>
        /// Maximum event level. Value given in millivolts.
        /// </summary>
        public ushort EventMaxLevel { get; set; }

        /// <summary>
        /// Minimum normal level. Value given in millivolts.
        /// </summary>
        public ushort NormalMinLevel { get; set; }

        /// <summary>
        /// Maximum normal level. Value given in millivolts.
        /// </summary>
        public ushort NormalMaxLevel { get; set; }

        /// <summary>
        /// Uncontrol level of line without the resistor. Value given in millivolts.
        /// </summary>
        public ushort UncontrolLevel { get; set; }

        /// <summary>
        /// Filter debounce. Value given in 20 milliseconds factors.
        /// </summary>
        public byte Debounce { get; set; }

        /// <summary>
        /// Stops relay.
        /// </summary>
        public bool IsStopRelay { get; set; }

        /// <summary>
        /// Determines whether the timezone should be used or not.
        /// </summary>
        public bool IsTimeZoneEnable { get; set; }

        /// <summary>
        /// Time zone number.
        /// </summary>
        public byte TimeZoneNumber { get; set; }

        /// <summary>
        /// Line control (presence of external control).
        /// </summary>
        public bool IsControl { get; set; }

        /// <summary>
        /// Compares every settable property, so two inputs count as equal only when all their
        /// settings match. A new property must be added both here and in GetHashCode, or equal
        /// objects could hash differently.
        /// </summary>
        private bool Equals(Input other)
        {
            return Number == other.Number &&
                   Type == other.Type &&
                   PolarityType == other.PolarityType &&
                   EventMinLevel == other.EventMinLevel &&
                   EventMaxLevel == other.EventMaxLevel &&
                   NormalMinLevel == other.NormalMinLevel &&
                   NormalMaxLevel == other.NormalMaxLevel &&
                   UncontrolLevel == other.UncontrolLevel &&
                   Debounce == other.Debounce &&
                   IsStopRelay == other.IsStopRelay &&
                   IsTimeZoneEnable == other.IsTimeZoneEnable &&
                   TimeZoneNumber == other.TimeZoneNumber &&
                   IsControl == other.IsControl;
        }

        public override bool Equals(object obj)
        {
            // A null argument is never equal, and the same reference is always equal without
            // comparing properties.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so the "as" cast matches exact Input instances only.
            var i = obj as Input;
            return i != null && Equals(i);
        }

        /// <summary>
        /// Hashes the same properties that Equals compares. The product is allowed to wrap around,
        /// so overflow never throws.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Number.GetHashCode();
                // Enums are cast to their byte value. This mixes in the same number as the enum's
                // own hash without boxing.
                hashCode = (hashCode * 397) ^ (byte)Type;
                hashCode = (hashCode * 397) ^ (byte)PolarityType;
                hashCode = (hashCode * 397) ^ EventMinLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ EventMaxLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ NormalMinLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ NormalMaxLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ UncontrolLevel.GetHashCode();
                hashCode = (hashCode * 397) ^ Debounce.GetHashCode();
                hashCode = (hashCode * 397) ^ IsStopRelay.GetHashCode();
                hashCode = (hashCode * 397) ^ IsTimeZoneEnable.GetHashCode();
                hashCode = (hashCode * 397) ^ TimeZoneNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ IsControl.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Calls static object.Equals, which handles null on either side before it reaches the
        /// override. Two nulls are equal and one null is not.
        /// </summary>
        public static bool operator ==(Input left,
                                       Input right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Input left,
                                       Input right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Polarity types.
        /// </summary>
        public enum EPolarityType : byte
        {
            /// <summary>
            /// Inputs with normally open sensors.
            /// </summary>
            NormalOpen,

            /// <summary>
            /// Inputs with normally closed sensors.
            /// </summary>
            NormalClosed
        }

        /// <summary>
        /// Input types.
        /// </summary>
        public enum EType : byte
        {
            /// <summary>
            /// Alarm.
            /// </summary>
            Alarm = 1,

            /// <summary>
            /// Exit question.
            /// </summary>
            ExitQuery,

            /// <summary>
            /// Door sensor.
            /// </summary>
            DoorSensor
        }
    }
}
