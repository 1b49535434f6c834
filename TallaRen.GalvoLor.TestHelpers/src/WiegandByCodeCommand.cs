/*
 * Sends a code to a simulator reader under action code 0x71 and is used by
 * SimulatorCommunicator.SendCode. The payload layout matches the card command, but the field after
 * the reader number carries the code length instead of a Wiegand format.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class WiegandByCodeCommand
    {
        private const byte SendCode = 0x71;

        private readonly DeviceSimulatorConnector connector;
        private readonly ulong data;
        private readonly ushort dataInfo;
        private readonly ushort readerNumber;

        public WiegandByCodeCommand(ushort readerNumber, ushort codeLength, ulong data,
            DeviceSimulatorConnector connector)
        {
            this.connector = connector;
            this.readerNumber = readerNumber;
            // The code length is copied as given, with no range check here. It fills the slot the
            // card command uses for its format.
            dataInfo = codeLength;
            this.data = data;
        }

        private IEnumerable<byte> Data
        {
            get
            {
                var messageWriter = new MessageWriter();
                messageWriter.WriteReserved(1);
                messageWriter.Write(readerNumber);
                messageWriter.Write(dataInfo);
                messageWriter.Write(data);
                return messageWriter.Message;
            }
        }

        public void Send()
        {
            connector.Send(SendCode, Data);
        }
    }
}
