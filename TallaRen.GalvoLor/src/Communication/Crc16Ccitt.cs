using System;
using System.Collections.Generic;

namespace TallaRen.GalvoLor.Communication
{
    /// <summary>
    /// CRC-16/CCITT: polynomial 0x1021, initial value 0xFFFF, no reflection. The checksum goes on
    /// the wire little-endian, as the firmware header keeps it.
    /// </summary>
    public static class Crc16Ccitt
    {
        private const ushort Polynomial = 0x1021;
        private const ushort InitialValue = 0xFFFF;

        public static ushort ComputeChecksum(IEnumerable<byte> bytes)
        {
            var crc = InitialValue;
            foreach (var item in bytes)
            {
                crc ^= (ushort) (item << 8);
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort) ((crc << 1) ^ Polynomial) : (ushort) (crc << 1);
                }
            }

            return crc;
        }

        public static byte[] ComputeChecksumBytes(IEnumerable<byte> bytes)
        {
            return BitConverter.GetBytes(ComputeChecksum(bytes));
        }
    }
}
