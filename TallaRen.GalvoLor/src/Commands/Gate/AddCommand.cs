/*
 * Serializes a gate as a service Add request in the gates group. The payload is the number, a true
 * flag, one reserved byte, the door count, door slots padded to 64, and 58 reserved bytes.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using MoreEnumerable = MoreLinq.MoreEnumerable;

namespace TallaRen.GalvoLor.Commands.Gate
{
    sealed class AddCommand : Command
    {
        private readonly Data.Gate gate;

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(gate.Number);
                message.Write(true);
                message.WriteReserved(1);
                message.Write((byte) gate.Doors.Count);
                // Pad only lengthens a sequence, so the layout keeps 64 slots only while the gate
                // has at most 64 doors.
                MoreEnumerable.Pad(gate.Doors, 64).ForEach(message.Write);
                message.WriteReserved(58);

                return message.Message;
            }
        }

        public AddCommand(Data.Gate gate, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Gates, ECommandAction.Add, connector)
        {
            this.gate = gate;
        }
    }
}
