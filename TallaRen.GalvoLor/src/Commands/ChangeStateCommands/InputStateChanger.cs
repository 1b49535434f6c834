/*
 * Builds a request that sets an input's mode; the payload is just the mode byte followed by the
 * input number.
 */
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;


namespace TallaRen.GalvoLor.Commands.ChangeStateCommands
{
    internal sealed class InputStateChanger : StateChanger
    {
        public InputStateChanger(byte inputNumber, EInputMode inputMode, Connector connector)
            : base(inputNumber, (byte)inputMode, ECommandAction.ChangeInputState, connector)
        {
        }
    }
}
