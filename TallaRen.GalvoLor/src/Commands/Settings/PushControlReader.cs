/*
 * Reads whether the controller pushes events by sending Read in the PushControl group and parsing
 * a single bool from the reply.
 */
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	internal sealed class PushControlReader : Command
	{
		public PushControlReader(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.PushControl, ECommandAction.Read, connector)
		{ }

		public bool Get()
		{
			return new MessageReader(Send()).ReadBool();
		}
	}
}
