/*
 * Looks up an account by card number: the payload is only the card number, and the reply is
 * decoded by the inherited Get. The caller passes the command action, so the same class serves any
 * accounts action that takes a card number.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Account
{
    internal sealed class ReadByCardCommand : ReadCommand
    {
        private readonly ulong cardNumber;

        public ReadByCardCommand(ulong cardNumber, ECommandAction command, Connector connector)
            : base(command, connector)
        {
            this.cardNumber = cardNumber;
        }

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(this.cardNumber);

                return message.Message;
            }
        }
    }
}
