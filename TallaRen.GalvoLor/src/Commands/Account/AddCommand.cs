/*
 * Serializes an account into the payload of an Add command for the accounts group. Fields go out
 * in a fixed order with reserved padding between them: number, a true flag, card number, PIN,
 * activation and deactivation times and access level, then the permission flags. The account
 * ReadCommand reads the same positions back, so any change to the order or padding here must be
 * matched there.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Account
{
    internal sealed class AddCommand : Command
    {
        #region Fields

        private readonly Data.Account account;

        #endregion


        #region Constructors

        public AddCommand(Data.Account account, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Accounts, ECommandAction.Add, connector)
        {
            this.account = account;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(this.account.Number);
                // The constant true after the number is read back and discarded by the account
                // ReadCommand.
                message.Write(true);
                message.WriteReserved(3);
                message.Write(this.account.Card1Number);
                message.Write(this.account.Card1Pin);
                message.WriteReserved(4);
                message.Write(this.account.Card1ActivationTime);
                message.Write(this.account.Card1DeactivationTime);
                message.Write(this.account.AccessLevel1);
                message.WriteReserved(4);
                message.Write(this.account.IsUnblockMaster);
                message.Write(this.account.IsOpenMaster);
                message.Write(this.account.IsNPersonsRule);
                message.Write(this.account.IsFirstCardUnblock);
                message.Write(this.account.IsZppCheat);
                message.Write(this.account.IsSecureMaster);
                message.Write(this.account.IsUnsecureMaster);
                // This reserved byte sits between IsUnsecureMaster and IsLeftOpenMaster. Without
                // it, IsLeftOpenMaster would land in the slot that the account ReadCommand skips.
                message.WriteReserved(1);
                message.Write(this.account.IsLeftOpenMaster);
                message.WriteReserved(5);

                return message.Message;
            }
        }

        #endregion
    }
}
