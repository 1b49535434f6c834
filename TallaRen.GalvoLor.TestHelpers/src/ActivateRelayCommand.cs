/*
 * Builds and sends the simulator command that switches one relay output on. The relay number goes
 * into a fixed-layout payload, and the shared connector wraps it in a frame under action code 0x73
 * and checks the reply.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class ActivateRelayCommand
    {
        private const byte ActivateCode = 0x73;

        private readonly DeviceSimulatorConnector connector;
        private readonly byte relayNumber;

        public ActivateRelayCommand(byte relayNumber, DeviceSimulatorConnector connector)
        {
            this.connector = connector;
            this.relayNumber = relayNumber;
        }

        /// <summary>
        /// The payload is rebuilt on every read. The relay number sits after one reserved field,
        /// and the two zero bytes are followed by a reserved tail.
        /// </summary>
        private IEnumerable<byte> Data
        {
            get
            {
                var messageWriter = new MessageWriter();
                messageWriter.WriteReserved(1);
                messageWriter.Write(relayNumber);
                messageWriter.WriteReserved(1);
                messageWriter.Write((byte)0); //0 - первый уровень
                messageWriter.Write((byte)0); //0 - постоянное изменение состояния
                messageWriter.WriteReserved(8);
                return messageWriter.Message;
            }
        }

        public void Send()
        {
            connector.Send(ActivateCode, Data);
        }
    }
}
