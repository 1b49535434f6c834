/*
 * Sends Wiegand data for one simulator reader under action code 0x72. SimulatorCommunicator uses
 * it once for card formats, and once per PIN digit plus an enter key for the Pin format, so the
 * payload may carry either a whole card value or a single key code.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class WiegandByCardCommand
    {
        private const byte SendCard = 0x72;

        private readonly DeviceSimulatorConnector connector;
        private readonly ulong data;
        private readonly ushort dataInfo;
        private readonly ushort readerNumber;

        public WiegandByCardCommand(ushort readerNumber, EWiegandFormat format, ulong data,
            DeviceSimulatorConnector connector)
        {
            this.connector = connector;
            this.readerNumber = readerNumber;
            // The format's byte value is stored as a ushort, so it is written at ushort width.
            dataInfo = (byte) format;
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
            connector.Send(SendCard, Data);
        }
    }
}
