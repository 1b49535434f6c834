/*
 * Base for settings-group state change requests. The constructor starts a shared MessageWriter
 * with the mode byte and then the target number, and subclasses may append further fields. Data
 * returns whatever the writer holds when the command is sent.
 */
using System.Collections.Generic;

using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.ChangeStateCommands
{
    internal class StateChanger : Command
    {
        #region Constructors

        protected StateChanger(byte number, byte mode, ECommandAction commandAction, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Settings, commandAction, connector)
        {
            this.Message = new MessageWriter();

            // The mode is written before the number, the reverse of the constructor's parameter
            // order.
            this.Message.Write(mode);
            this.Message.Write(number);
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                return this.Message.Message;
            }
        }

        #endregion


        #region Fields

        protected readonly MessageWriter Message;

        #endregion
    }
}
