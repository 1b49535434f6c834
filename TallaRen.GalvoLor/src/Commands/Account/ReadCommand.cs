/*
 * Sends an accounts-group request and decodes the reply into an Account, reading each field at the
 * position where the account Add command writes it. The constructor is protected, so requests are
 * made through subclasses such as ReadByCardCommand, which supply the payload and the action.
 */
using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Account
{
    internal class ReadCommand : Command
    {
        #region Constructors

        protected ReadCommand(ECommandAction command, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Accounts, command, connector)
        {
        }

        #endregion


        #region Public methods

        public Data.Account Get()
        {
            var message = new MessageReader(this.Send());

            var account = new Data.Account { Number = message.ReadInt() };

            // Reads go strictly in order. Each discarded read and Skip keeps the later fields
            // aligned, and dropping one would shift every field after it.
            message.ReadBool();
            message.Skip(3);

            account.Card1Number = message.ReadUlong();
            account.Card1Pin = message.ReadInt();
            message.Skip(4);
            account.Card1ActivationTime = message.ReadDateTime();
            account.Card1DeactivationTime = message.ReadDateTime();
            account.AccessLevel1 = message.ReadInt();
            message.Skip(4);

            account.IsUnblockMaster = message.ReadBool();
            account.IsOpenMaster = message.ReadBool();
            account.IsNPersonsRule = message.ReadBool();
            account.IsFirstCardUnblock = message.ReadBool();
            account.IsZppCheat = message.ReadBool();
            account.IsSecureMaster = message.ReadBool();
            account.IsUnsecureMaster = message.ReadBool();
            message.Skip(1);
            account.IsLeftOpenMaster = message.ReadBool();

            return account;
        }

        #endregion
    }
}
