/*
 * Sends a read request for one input record and decodes the reply into an Input, reading fields in
 * the order the input Add command writes them. The flag after the number is read and discarded,
 * and two reserved bytes are skipped before Debounce to keep the later fields aligned.
 */
using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Input
{
    using TallaRen.GalvoLor.Data;


    internal sealed class ReadCommand : RecordManipulator
    {
        public ReadCommand(byte number, Connector connector)
            : base(EGroupCommandType.Inputs, number, connector, ECommandAction.Read)
        {
        }

        public Data.Input Get()
        {
            var data = new MessageReader(this.Send());

            var input = new Data.Input { Number = data.ReadByte() };

            data.ReadBool();

            input.Type = (Data.Input.EType)data.ReadByte();
            input.PolarityType = (Data.Input.EPolarityType)data.ReadByte();
            input.EventMinLevel = data.ReadUshort();
            input.EventMaxLevel = data.ReadUshort();
            input.NormalMinLevel = data.ReadUshort();
            input.NormalMaxLevel = data.ReadUshort();
            input.UncontrolLevel = data.ReadUshort();

            data.Skip(2);

            input.Debounce = data.ReadByte();
            input.IsStopRelay = data.ReadBool();

            input.IsTimeZoneEnable = data.ReadBool();
            input.TimeZoneNumber = data.ReadByte();

            // The stored byte is the negation of IsControl, matching the inverted write in the
            // input Add command.
            input.IsControl = !data.ReadBool();

            return input;
        }
    }
}
