/*
 * Sends a read request for one access-level record and decodes the reply into an AccessLevel, in
 * the order the access-level Add command writes it. It reads the number, then discards a flag and
 * three reserved bytes, then reads 64 zone bytes and 32 packed mode bytes. Last come the
 * active-reader and trigger-mode masks of 8 bytes each. Only readers whose bit is set in the
 * active mask end up in ZoneAndAccessModes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.AccessLevel
{
    internal sealed class ReadCommand : RecordManipulator
    {
        public ReadCommand(int number, Connector connector)
            : base(EGroupCommandType.AccessLevels, number, connector, ECommandAction.Read)
        {
        }

        public Data.AccessLevel Get()
        {
            MessageReader message = new MessageReader(this.Send());

            var accessLevel = new Data.AccessLevel { Number = message.ReadInt() };

            message.ReadBool();
            message.Skip(3);

            var zones = message.Dequeue(64).ToList();
            // Each of these 32 bytes holds two access modes, which are split below high nibble
            // first. For example, 0x25 yields 2 for the even reader and 5 for the odd one.
            var types = message.Dequeue(32).ToList();
            // BitArray numbers bits from the least significant bit of the first byte. So reader 0
            // is bit 0 of byte 0, and reader 9 is bit 1 of byte 1.
            var maskActiveDoors = new BitArray(message.Dequeue(8));

            var activeDoors = Enumerable.Range(0, 64).Where(doorNum => maskActiveDoors[doorNum]);

            var maskTrigerMode = new BitArray(message.Dequeue(8));

            // Zip pairs each zone with its unpacked mode by position, so the index in Select is
            // the reader number. Entries for readers not in the active mask are dropped by the
            // final Where.
            accessLevel.ZoneAndAccessModes.AddRange(
                zones.Zip(types.SelectMany(
                    doubleAccessType => new List<byte> { (byte)(doubleAccessType >> 4), (byte)(doubleAccessType & 0xF) }), 
                    (zone, accessType) => new { zone, accessType })
                     .Select(
                         (data, index) => new Data.AccessLevel.ZoneAndAccessMode
                                              {
                                                  ZoneNumber = data.zone,
                                                  ReaderNumber = (byte)index,
                                                  AccessMode =
                                                      (Data.AccessLevel.ZoneAndAccessMode.EAccessMode)data.accessType,
                                                  IsTriggerModeOn = maskTrigerMode[index]
                                              })
                     .Where(item => activeDoors.Any(doorNum => doorNum == item.ReaderNumber)));

            return accessLevel;
        }
    }
}
