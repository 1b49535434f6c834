using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// Reads a message in the encoding that MessageWriter writes, front to back. Reading past the
    /// end throws UnexpectedDataFromNetwork.
    /// </summary>
    public sealed class MessageReader
    {
        private readonly byte[] data;
        private int position;

        public MessageReader(IEnumerable<byte> data)
        {
            this.data = data.ToArray();
        }

        public byte[] Dequeue(int count)
        {
            if (count < 0 || position + count > data.Length)
            {
                throw new GalvoLorException(EErrors.UnexpectedDataFromNetwork);
            }

            var result = new byte[count];
            Array.Copy(data, position, result, 0, count);
            position += count;
            return result;
        }

        public MessageReader Skip(int count)
        {
            Dequeue(count);
            return this;
        }

        public byte ReadByte() => Dequeue(1)[0];

        public bool ReadBool() => ReadByte() != 0;

        public ushort ReadUshort() => BitConverter.ToUInt16(Dequeue(2), 0);

        public int ReadInt() => BitConverter.ToInt32(Dequeue(4), 0);

        public uint ReadUint() => BitConverter.ToUInt32(Dequeue(4), 0);

        public ulong ReadUlong() => BitConverter.ToUInt64(Dequeue(8), 0);

        public float ReadFloat() => BitConverter.ToSingle(Dequeue(4), 0);

        public IPAddress ReadIP() => new IPAddress(Dequeue(4));

        /// <summary>
        /// An all-zero date, which the device keeps for a time never set, reads as DateTime.MinValue.
        /// The day of week is skipped.
        /// </summary>
        public DateTime ReadDateTime()
        {
            var year = ReadUshort();
            var month = ReadByte();
            var day = ReadByte();
            var hour = ReadByte();
            var minute = ReadByte();
            var second = ReadByte();
            Skip(1);
            return year == 0 ? DateTime.MinValue : new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Reads an unsigned integer of up to three 32-bit words, lowest word first.
        /// </summary>
        public decimal ReadDecimal(int words)
        {
            var bits = new int[3];
            for (var i = 0; i < words; i++)
            {
                bits[i] = ReadInt();
            }

            return new decimal(bits[0], bits[1], bits[2], false, 0);
        }
    }
}
