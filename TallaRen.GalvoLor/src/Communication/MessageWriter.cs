using System;
using System.Collections.Generic;
using System.Net;

namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// Builds a message body in the device's wire encoding: little-endian integers, a bool as one
    /// byte, an IPv4 address as its 4 bytes and a DateTime as 8 bytes (see Write(DateTime)).
    /// MessageReader reads the same encoding back.
    /// </summary>
    public sealed class MessageWriter
    {
        public List<byte> Message { get; } = new List<byte>();

        /// <summary>
        /// Writes the given number of zero bytes.
        /// </summary>
        public void WriteReserved(int count)
        {
            Message.AddRange(new byte[count]);
        }

        public void Write(byte value)
        {
            Message.Add(value);
        }

        public void Write(bool value)
        {
            Message.Add(value ? (byte) 1 : (byte) 0);
        }

        public void Write(ushort value)
        {
            Message.AddRange(BitConverter.GetBytes(value));
        }

        public void Write(int value)
        {
            Message.AddRange(BitConverter.GetBytes(value));
        }

        public void Write(uint value)
        {
            Message.AddRange(BitConverter.GetBytes(value));
        }

        public void Write(ulong value)
        {
            Message.AddRange(BitConverter.GetBytes(value));
        }

        public void Write(float value)
        {
            Message.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Year as ushort, then month, day, hour, minute, second and day of week, one byte each;
        /// the device keeps whole seconds.
        /// </summary>
        public void Write(DateTime value)
        {
            Write((ushort) value.Year);
            Write((byte) value.Month);
            Write((byte) value.Day);
            Write((byte) value.Hour);
            Write((byte) value.Minute);
            Write((byte) value.Second);
            Write((byte) value.DayOfWeek);
        }

        public void Write(IPAddress value)
        {
            Message.AddRange(value.GetAddressBytes());
        }

        public void Write(IEnumerable<byte> value)
        {
            Message.AddRange(value);
        }
    }
}
