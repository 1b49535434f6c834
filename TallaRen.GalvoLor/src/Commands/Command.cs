/*
 * Base for controller commands. It keeps the command type, group and action that route a request,
 * and Send passes them with the payload from Data to the Connector and returns its answer bytes.
 * Subclasses override Data; the default payload is empty, and Data is read again on every Send.
 */
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands
{
    class Command
    {
        private readonly ECommandAction action;

        private readonly ECommandType commandType;

        private readonly Connector connector;

        private readonly EGroupCommandType groupCommandType;

        protected virtual IEnumerable<byte> Data => Enumerable.Empty<byte>();

        public Command(ECommandType commandType,
            EGroupCommandType groupCommandType,
            ECommandAction action,
            Connector connector)
        {
            this.commandType = commandType;
            this.groupCommandType = groupCommandType;
            this.action = action;
            this.connector = connector;
        }

        public byte[] Send()
        {
            return connector.Send(commandType, groupCommandType, action, Data);
        }
    }
}
