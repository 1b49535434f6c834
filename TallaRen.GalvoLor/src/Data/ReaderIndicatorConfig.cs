/*
 * Holds how a reader signals one event through three ReaderIndicator slots. Each slot can be
 * reached through its own property or through the ReaderIndicatorType indexer. Two configs are
 * equal when all three slots are equal by value. RelevantEvents is one static set shared by all
 * configs.
 */
namespace TallaRen.GalvoLor.Data {
    using System;
    using System.Collections.Generic;

    using static TallaRen.GalvoLor.Data.Event;

    /// <summary>
    /// The green LED, red LED and buzzer signals that a reader gives for one event. A new config
    /// has all three off.
    /// </summary>
    public sealed class ReaderIndicatorConfig {
        /// <summary>
        /// The events that happen at a reader, the only ones a reader can signal.
        /// </summary>
        public static ICollection<EEventType> RelevantEvents { get; } = new HashSet<EEventType> {
            EEventType.AccessDeniedTimeZone,
            EEventType.AccessDeniedLevel,
            EEventType.AccessDeniedId,
            EEventType.AccessDeniedWrongPin,
            EEventType.AccessDeniedDifferentPin,
            EEventType.AccessDeniedDoorBlocked,
            EEventType.AccessDeniedWrongZpp,
            EEventType.AccessDeniedWrongGate,
            EEventType.AccessGranted,
            EEventType.AccessGrantedDoorStayClosed,
            EEventType.AccessGrantedEnterOk,
            EEventType.AccessDeniedWrongDate,
            EEventType.UnknownCardFormat,
            EEventType.WrongCardCodeRule,
            EEventType.AccessDeniedWrongLevel,
            EEventType.AccessDeniedGate,
        };

        /// <summary>
        /// These setters accept null, and Equals and GetHashCode below treat a null slot as a value
        /// of its own.
        /// </summary>
        public ReaderIndicator GreenLed { get; set; } = new ReaderIndicator(0, 0, 0);

        public ReaderIndicator RedLed { get; set; } = new ReaderIndicator(0, 0, 0);

        public ReaderIndicator Buzzer { get; set; } = new ReaderIndicator(0, 0, 0);

        /// <summary>
        /// Mapping each ReaderIndicatorType to its property lets callers loop over the types. Any
        /// other value, such as an integer cast outside the enum, throws
        /// ArgumentOutOfRangeException on both get and set.
        /// </summary>
        public ReaderIndicator this[ReaderIndicatorType type] {
            get {
                switch (type) {
                    case ReaderIndicatorType.GreenLed:
                        return this.GreenLed;
                    case ReaderIndicatorType.RedLed:
                        return this.RedLed;
                    case ReaderIndicatorType.Buzzer:
                        return this.Buzzer;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }

            // ReaderIndicator has no setters, so a change to one signal replaces the whole
            // indicator in its slot.
            set {
                switch (type) {
                    case ReaderIndicatorType.GreenLed:
                        this.GreenLed = value;
                        break;
                    case ReaderIndicatorType.RedLed:
                        this.RedLed = value;
                        break;
                    case ReaderIndicatorType.Buzzer:
                        this.Buzzer = value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
        }

        /// <summary>
        /// The static object.Equals is used for each slot, so two null slots match while null
        /// against an indicator does not. Indicators themselves compare by mask, period and count.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is ReaderIndicatorConfig other && Equals(this.GreenLed, other.GreenLed) &&
            Equals(this.RedLed, other.RedLed) && Equals(this.Buzzer, other.Buzzer);

        /// <summary>
        /// Slot hashes are combined with the same multiply-by-397 and xor scheme as
        /// ReaderIndicator, with a null slot counting as 0. Unchecked lets the product wrap instead
        /// of throwing under checked arithmetic.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                return ((this.GreenLed?.GetHashCode() ?? 0) * 397 ^ (this.RedLed?.GetHashCode() ?? 0)) * 397 ^
                       (this.Buzzer?.GetHashCode() ?? 0);
            }
        }
    }
}
