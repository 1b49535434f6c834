/*
 * Serializes a door record into the payload of a service Add request in the doors group. The field
 * order, the reserved gaps and the eight reader-rule slots form a fixed layout. ReadCommand in the
 * same namespace parses that layout back field by field, so both must change together.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using MoreLinq;

namespace TallaRen.GalvoLor.Commands.Door
{
    sealed class AddCommand : Command
    {
        private readonly Data.Door door;

        /// <summary>
        /// Rebuilt on each access, so it reflects the door as it is when Send runs.
        /// </summary>
        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(door.Number);
                // A constant true goes in the slot that ReadCommand reads as a bool and then
                // discards.
                message.Write(true);
                message.WriteReserved(2);
                message.Write(door.LeftOpen);
                message.Write(door.LeftOpenAdditional);
                message.Write(door.IsFirstCardUnblock);
                message.WriteReserved(1);
                message.Write(door.IsGate);
                message.Write(door.IsZpp);
                message.Write(door.IsUnblockByTimeZone);
                message.Write(door.IsBlockByTimeZone);
                // Pad(8) appends default values until there are eight rules, so two rules become
                // those two plus six defaults. Only indexes 0 to 7 are written, so any rules past
                // the eighth are never sent.
                var readerRules = door.ReaderRules.Pad(8).ToList();
                message.Write(readerRules[0]);
                message.Write(readerRules[1]);
                message.Write(readerRules[2]);
                message.Write(readerRules[3]);
                message.Write(door.UnblockTimeZone);
                message.Write(door.BlockTimeZone);
                message.Write(door.TimeoutPin);
                message.WriteReserved(1);
                message.Write(door.ReaderNumber);
                message.Write(door.ExitInputNumber);
                message.Write(door.Reader2Number);
                message.Write(door.DoorSensorInputNumber);
                message.Write(door.FirstCardUnblockTimeZone);
                message.Write(door.FirstCardUnblockResetCount);
                // Rules 4 to 7 come here, after the input and time-zone numbers, not next to the
                // first four.
                message.Write(readerRules[4]);
                message.Write(readerRules[5]);
                message.Write(readerRules[6]);
                message.Write(readerRules[7]);
                message.Write(door.UnblockInterval);
                message.Write(door.UnblockIntervalAdditional);
                message.WriteReserved(18);

                return message.Message;
            }
        }

        public AddCommand(Data.Door door, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Doors, ECommandAction.Add, connector)
        {
            this.door = door;
        }
    }
}
