/*
 * Holds one controller event as raw fields, with nested enums that name the values some of the
 * byte fields carry: EventParam takes EEventType values, Source EEventSource, TypeIdentification
 * ETypeIdentification and Status EStatus. All of them are stored as plain bytes, so a byte with no
 * enum member is kept as it is. Two computed properties read fields by context. ReaderNumber
 * exposes Reserved1 only for the granted-access events. LastLogNumber exposes PinCode only when
 * the record matches a fixed status signature. ToString writes every field on its own line.
 */
namespace TallaRen.GalvoLor.Data {
    using System;

    using ArmoGet.ArmoLib.LinqEx;

    /// <summary>
    /// Decoded controller event; raw byte fields are kept as received and interpreted by the
    /// computed properties.
    /// </summary>
    public sealed class Event {
        /// <summary>
        /// The numbers have gaps (6 to 10, 22, 23, 28 to 30, 36, 43 to 46, 51, 55 to 60, 71) and
        /// are not declared in numeric order. A value in EventParam may therefore match no member,
        /// and Enum.GetValues returns the members sorted by value rather than as listed.
        /// </summary>
        [Serializable]
        public enum EEventType : byte {
            DoorOpenedByCommand = 0,
            DoorClosedByCommand = 1,
            DoorBlockedByCommand = 2,
            DoorUnblockedByCommand = 3,
            DoorTriggeredByCommand = 4,
            DoorOpenedImpulseByCommand = 5,
            DoorBreak = 11,
            DoorBreakMask = 12,
            DoorBreakDemask = 13,
            DoorLeftOpen = 14,
            DoorLeftOpenMask = 15,
            DoorLeftOpenDemask = 16,
            DoorOpened = 17,
            DoorClosed = 18,
            DoorUnblockedTimeZone = 19,
            DoorBlockedTimeZone = 20,
            DoorUnblockedFirstAccess = 21,
            DoorTriggerActivated = 24,
            DoorTriggerDeactivated = 25,
            DoorModeStandBy = 27,
            AccessDeniedTimeZone = 31,
            AccessDeniedLevel = 32,
            AccessDeniedId = 33,
            AccessDeniedWrongPin = 34,
            AccessDeniedDifferentPin = 35,
            AccessDeniedDoorBlocked = 37,
            AccessDeniedWrongZpp = 38,
            AccessDeniedWrongGate = 39,
            AccessGranted = 40,
            AccessGrantedDoorStayClosed = 41,
            AccessGrantedEnterOk = 42,
            AccessDeniedWrongDate = 47,
            UnknownCardFormat = 48,
            WrongCardCodeRule = 49,
            AccessDeniedWrongLevel = 50,
            /// <summary>
            /// Declared after 50 although its value is 80. Reordering the members is harmless, but
            /// changing a number changes which EventParam byte it matches.
            /// </summary>
            AccessDeniedGate = 80,
            RelayDeactivated = 52,
            RelayActivated = 53,
            RelayIsActive = 54,
            RelayDeactivatedByCommand = 70,
            RelayActivatedByCommand = 68,
            /// <summary>
            /// Number 26 sits among the door values, not with the other relay commands.
            /// </summary>
            RelayImpulseByCommand = 26,
            RelayTriggerByCommand = 78,
            InputBreakLine = 61,
            InputBreakLineFixed = 62,
            InputShortCircuit = 63,
            InputShortCircuitFixed = 64,
            InputMask = 65,
            InputDemask = 66,
            InputActive = 67,
            InputOk = 69,
            InputRequestExit = 72,
            InputRequestExitDeniedDoorBlocked = 73,
            InputRequestExitGranted = 74,
            NoSupply = 75,
            OkSupply = 76,
            ReadyDevice = 77,
            StartDevice = 79,
            ConfigDumpCrcError = 81,
        }

        /// <summary>
        /// PinAndCard (3) is the bitwise OR of Card (1) and Pin (2).
        /// </summary>
        public enum ETypeIdentification : byte {
            Card = 0x01,
            Pin = 0x02,
            PinAndCard = 0x03,
        }

        /// <summary>
        /// LastLogNumber compares Source with Constants.MessageControllerStatus rather than with a
        /// member of this enum.
        /// </summary>
        public enum EEventSource : byte {
            Door = 5,
            Reader = 6,
            Input = 7,
            Relay = 8,
            Software = 10,
            Battery = 120,
        }

        /// <summary>
        /// The state of a log record; Status holds it as a byte.
        /// </summary>
        public enum EStatus : byte {
            /// <summary>
            /// The Status == 1 test in LastLogNumber matches Read.
            /// </summary>
            Unread = 0,
            Read = 1,
        }

        /// <summary>
        /// LastLogNumber requires this to be 0, together with its other status fields.
        /// </summary>
        public int Number { get; set; }

        public uint ControllerNumber { get; set; }

        public ushort Reserved2 { get; set; }

        public ushort SourceNumber { get; set; }

        public byte MessageType { get; set; }

        public byte Status { get; set; }

        public byte Source { get; set; }

        public byte EventParam { get; set; }

        public DateTime Time { get; set; }

        public DateTime ProcessedEventTime { get; set; }

        public ulong ParamValue { get; set; }

        public ulong CardNumber { get; set; }

        public int AccountNumber { get; set; }

        public int PinCode { get; set; }

        public int QueueCount { get; set; }

        /// <summary>
        /// Raw byte for ETypeIdentification. It is stored without checking, so values outside 1 to
        /// 3 are kept.
        /// </summary>
        public byte TypeIdentification { get; set; }

        public byte Reserved1 { get; set; }

        public byte Reserved6 { get; set; }

        public byte Padding0 { get; set; }

        public ushort Padding1 { get; set; }

        public uint Padding2 { get; set; }

        /// <summary>
        /// LastLogNumber does not read this flag; it detects a status record from the other field
        /// values alone.
        /// </summary>
        public bool IsStatus { get; set; }

        /// <summary>
        /// Only set for the two granted-access events, with 255 standing for no reader.
        /// </summary>
        public byte? ReaderNumber {
            // Example: EventParam 42 with Reserved1 3 gives 3. EventParam 42 with Reserved1 255
            // gives null, and so does EventParam 40 (AccessGranted) with any Reserved1.
            get {
                // Returns null for every other event type, even if Reserved1 holds a value.
                return this.EventParam.IsAny(new byte[] { (byte)EEventType.AccessGrantedDoorStayClosed, (byte)EEventType.AccessGrantedEnterOk }) && this.Reserved1 != 255 ? (byte?)this.Reserved1 : null;
            }

            // Writes Reserved1 without looking at EventParam. On any other event type, the
            // assigned value does not read back.
            set {
                // Assigning null stores 255, which reads back as null.
                this.Reserved1 = value ?? 255;
            }
        }

        /// <summary>
        /// A status record (number 0, status 1, message 18, source and source number 250) carries
        /// the last log number in the PIN field.
        /// </summary>
        public uint? LastLogNumber {
            // A negative PinCode wraps on the cast, so -1 reads back as 4294967295.
            get { return this.Number == 0 && this.Status == 1 && this.MessageType == 18 && this.Source == Constants.MessageControllerStatus && this.SourceNumber == 250 ? (uint)this.PinCode : (uint?)null; }
        }

        /// <summary>
        /// For an EventParam with no member, Enum.ToObject does not throw; the number prints in
        /// place of a name. A null ReaderNumber or LastLogNumber prints as empty text.
        /// </summary>
        public override string ToString() {
            return
                $"{nameof(this.Number)}: {this.Number}," +
                $"\n{nameof(this.MessageType)}: {this.MessageType}," +
                $"\n{nameof(this.Source)}: {this.Source}," +
                $"\n{nameof(this.SourceNumber)}: {this.SourceNumber}," +
                $"\n{nameof(this.ControllerNumber)}: {this.ControllerNumber}," +
                $"\n{nameof(this.ParamValue)}: {this.ParamValue}," +
                $"\n{nameof(this.Time)}: {this.Time}," +
                $"\n{nameof(this.EventParam)}: {this.EventParam} - {Enum.ToObject(typeof(EEventType), this.EventParam)}," +
                $"\n{nameof(this.Reserved1)}: {this.Reserved1}," +
                $"\n{nameof(this.Reserved2)}: {this.Reserved2}," +
                $"\n{nameof(this.AccountNumber)}: {this.AccountNumber}," +
                $"\n{nameof(this.CardNumber)}: {this.CardNumber}," +
                $"\n{nameof(this.PinCode)}: {this.PinCode}," +
                $"\n{nameof(this.TypeIdentification)}: {this.TypeIdentification}," +
                $"\n{nameof(this.ProcessedEventTime)}: {this.ProcessedEventTime}," +
                $"\n{nameof(this.QueueCount)}: {this.QueueCount}," +
                $"\n{nameof(this.Status)}: {this.Status}," +
                $"\n{nameof(this.IsStatus)}: {this.IsStatus}," +
                $"\n{nameof(this.Reserved6)}: {this.Reserved6}," +
                $"\n{nameof(this.ReaderNumber)}: {this.ReaderNumber}," +
                $"\n{nameof(this.LastLogNumber)}: {this.LastLogNumber}" +
                "\n";
        }
    }
}
