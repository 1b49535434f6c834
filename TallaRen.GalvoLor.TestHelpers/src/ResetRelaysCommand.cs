/*
 * Sends the command that resets relay states on the simulator under action code 0x75. It takes no
 * relay number, so its payload is only reserved bytes.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.TestHelpers
{
    internal sealed class ResetRelaysCommand
    {
        /// <summary>
        /// The reset action code, one above the deactivate code.
        /// </summary>
        private const byte ResetCode = 0x75;

        private readonly DeviceSimulatorConnector connector;

        public ResetRelaysCommand(DeviceSimulatorConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// The property is static because the payload depends on no instance state.
        /// </summary>
        private static IEnumerable<byte> Data
        {
            get
            {
                var messageWriter = new MessageWriter();
                messageWriter.WriteReserved(7);
                return messageWriter.Message;
            }
        }

        public void Send()
        {
            connector.Send(ResetCode, Data);
        }
    }
}
