/*
 * Builds a relay state change request: the base constructor writes the relay command byte and
 * relay number, and this constructor then appends the integer parameter.
 */
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;


namespace TallaRen.GalvoLor.Commands.ChangeStateCommands
{
    internal sealed class RelayStateChanger : StateChanger
    {
        #region Constructors

        internal RelayStateChanger(byte relayNumber, ERelayCommand relayCommand, int param, Connector connector)
            : base(relayNumber, (byte)relayCommand, ECommandAction.ChangeRelayState, connector)
        {
            this.Message.Write(param);
        }

        #endregion
    }
}
