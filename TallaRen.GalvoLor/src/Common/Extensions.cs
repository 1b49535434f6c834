using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Common
{
    /// <summary>
    /// Helpers of the SDK's commands and realtime listener.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Enters the write lock; disposing the result leaves it.
        /// </summary>
        public static IDisposable GetWriteLock(this ReaderWriterLockSlim locker)
        {
            locker.EnterWriteLock();
            return Disposable.Create(locker.ExitWriteLock);
        }

        /// <summary>
        /// Up to 64 flags as a mask, flag i in bit i; written little-endian, flag 0 is bit 0 of the
        /// first byte, as BitArray reads it back.
        /// </summary>
        public static ulong ToMask(this IEnumerable<bool> flags)
        {
            return flags.Select((flag, index) => flag ? 1UL << index : 0UL).Aggregate(0UL, (mask, bit) => mask | bit);
        }

        /// <summary>
        /// Decodes the 70-byte event record that the event log and the realtime packets carry:
        /// number, controller number, Reserved2, source number, message type, status, source, event,
        /// the event and processing times, parameter, card, account, PIN, queue count, type of
        /// identification, Reserved1, Reserved6 and the padding, in this order.
        /// </summary>
        public static Event ReadEvent(this MessageReader reader)
        {
            var result = new Event
            {
                Number = reader.ReadInt(),
                ControllerNumber = reader.ReadUint(),
                Reserved2 = reader.ReadUshort(),
                SourceNumber = reader.ReadUshort(),
                MessageType = reader.ReadByte(),
                Status = reader.ReadByte(),
                Source = reader.ReadByte(),
                EventParam = reader.ReadByte(),
                Time = reader.ReadDateTime(),
                ProcessedEventTime = reader.ReadDateTime(),
                ParamValue = reader.ReadUlong(),
                CardNumber = reader.ReadUlong(),
                AccountNumber = reader.ReadInt(),
                PinCode = reader.ReadInt(),
                QueueCount = reader.ReadInt(),
                TypeIdentification = reader.ReadByte(),
                Reserved1 = reader.ReadByte(),
                Reserved6 = reader.ReadByte(),
                Padding0 = reader.ReadByte(),
                Padding1 = reader.ReadUshort(),
                Padding2 = reader.ReadUint()
            };
            // Controller status messages come from the status source.
            result.IsStatus = result.Source == Constants.MessageControllerStatus;
            return result;
        }
    }
}
