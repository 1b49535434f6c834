/*
 * Builds a door action request: the base constructor writes the door command and door number, and
 * this constructor then appends the integer parameter.
 */
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;


namespace TallaRen.GalvoLor.Commands.ChangeStateCommands
{
    internal sealed class DoorStateChanger : StateChanger
    {
        public DoorStateChanger(byte doorNumber, EDoorCommand doorCommand, int param, Connector connector)
            : base(doorNumber, (byte)doorCommand, ECommandAction.ActionDoor, connector)
        {
            this.Message.Write(param);
        }
    }
}
