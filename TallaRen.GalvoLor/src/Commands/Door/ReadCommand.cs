/*
 * Sends a doors-group read request for one record number and rebuilds a Door from the answer
 * payload. Reads follow the exact order, widths and reserved gaps that the door AddCommand writes,
 * so a change to one layout must be matched in the other.
 */
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Door
{
    sealed class ReadCommand : RecordManipulator
    {
        public Data.Door Get()
        {
            // Send returns the payload that the connector has already checked and cut out of the
            // reply.
            var message = new MessageReader(Send());

            var result = new Data.Door
            {
                Number = message.ReadByte()
            };

            // Moves past the flag that AddCommand writes as true; its value is not used.
            message.ReadBool();
            message.Skip(2);

            result.LeftOpen = message.ReadInt();
            result.LeftOpenAdditional = message.ReadInt();
            result.IsFirstCardUnblock = message.ReadBool();
            message.Skip(1);
            result.IsGate = message.ReadBool();
            result.IsZpp = message.ReadBool();
            result.IsUnblockByTimeZone = message.ReadBool();
            result.IsBlockByTimeZone = message.ReadBool();
            // All eight reader-rule bytes are added, zeros included, so a door saved with two
            // rules reads back with eight entries.
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.UnblockTimeZone = message.ReadByte();
            result.BlockTimeZone = message.ReadByte();
            result.TimeoutPin = message.ReadByte();
            message.Skip(1);
            result.ReaderNumber = message.ReadByte();
            result.ExitInputNumber = message.ReadByte();
            result.Reader2Number = message.ReadByte();
            result.DoorSensorInputNumber = message.ReadByte();
            result.FirstCardUnblockTimeZone = message.ReadByte();
            result.FirstCardUnblockResetCount = message.ReadByte();
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.ReaderRules.Add(message.ReadByte());
            result.UnblockInterval = message.ReadInt();
            result.UnblockIntervalAdditional = message.ReadInt();

            return result;
        }

        public ReadCommand(int number, Connector connector)
            : base(EGroupCommandType.Doors, number, connector)
        {
        }
    }
}
