using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TallaRen.Timex.SatelSdk.Protocol
{
    /// <summary>
    /// A frame of the integration protocol: FE FE, the command and its data followed by their 16-bit checksum
    /// (high byte first), each FE byte of these followed by F0, then FE 0D.
    /// </summary>
    internal static class IntegraFrame
    {
        private const byte Sync = 0xFE, Stuffing = 0xF0, End = 0x0D;

        internal static int Checksum(IEnumerable<byte> bytes)
        {
            var crc = 0x147A;
            foreach (var b in bytes)
            {
                crc = ((crc << 1 & 0xFFFF) | crc >> 15) ^ 0xFFFF;
                crc = (crc + (crc >> 8) + b) & 0xFFFF;
            }
            return crc;
        }

        internal static byte[] Encode(byte command, byte[] data)
        {
            var body = new List<byte> { command };
            body.AddRange(data);
            var crc = Checksum(body);
            body.Add((byte)(crc >> 8));
            body.Add((byte)crc);
            var frame = new List<byte> { Sync, Sync };
            foreach (var b in body)
            {
                frame.Add(b);
                if (b == Sync)
                    frame.Add(Stuffing);
            }
            frame.Add(Sync);
            frame.Add(End);
            return frame.ToArray();
        }

        /// <summary>
        /// Reads the next frame from the stream and returns its command and data.
        /// </summary>
        internal static byte[] Read(Stream stream)
        {
            var syncs = 0;
            while (syncs < 2)
                syncs = ReadByte(stream) == Sync ? syncs + 1 : 0;
            var body = new List<byte>();
            for (var b = ReadByte(stream); ; b = ReadByte(stream))
            {
                if (b == Sync)
                {
                    var next = ReadByte(stream);
                    if (next == End)
                        break;
                    if (next != Stuffing)
                        throw new IOException("Malformed frame from the panel.");
                }
                body.Add(b);
            }
            var length = body.Count - 2;
            if (length < 1 || Checksum(body.Take(length)) != (body[length] << 8 | body[length + 1]))
                throw new IOException("Frame from the panel has a wrong checksum.");
            return body.Take(length).ToArray();
        }

        private static byte ReadByte(Stream stream)
        {
            var b = stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException("The panel closed the connection.");
            return (byte)b;
        }
    }
}
