/*
 * Sends the relay-off command in the same way as activation, but under action code 0x74 and with a
 * shorter payload that holds only the relay number between reserved fields.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class DeactivateRelayCommand
    {
        private const byte DeactivateCode = 0x74;

        private readonly DeviceSimulatorConnector connector;
        private readonly byte relayNumber;

        public DeactivateRelayCommand(byte relayNumber, DeviceSimulatorConnector connector)
        {
            this.connector = connector;
            this.relayNumber = relayNumber;
        }

        /// <summary>
        /// Unlike activation, no level or mode bytes follow the relay number, only a reserved tail.
        /// </summary>
        private IEnumerable<byte> Data
        {
            get
            {
                var messageWriter = new MessageWriter();
                messageWriter.WriteReserved(1);
                messageWriter.Write(relayNumber);
                messageWriter.WriteReserved(4);
                return messageWriter.Message;
            }
        }

        public void Send()
        {
            connector.Send(DeactivateCode, Data);
        }
    }
}
