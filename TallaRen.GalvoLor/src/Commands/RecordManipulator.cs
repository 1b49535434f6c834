/*
 * Base for requests that address one record by number. The payload is just that number, and the
 * action defaults to Read, which each ReadCommand here relies on by not passing one.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands
{
    class RecordManipulator : Command
    {
        private readonly int number;
        
        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();
                message.Write(number);
                return message.Message;
            }
        }

        public RecordManipulator(EGroupCommandType groupCommandType, int number, Connector connector,
            ECommandAction action = ECommandAction.Read) : base(ECommandType.ServiceCommand, groupCommandType, action, connector)
        {
            this.number = number;
        }
    }
}
