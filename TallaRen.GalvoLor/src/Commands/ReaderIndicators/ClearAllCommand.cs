/*
 * Sends the ClearArea action in the ReaderIndicators command group and overrides no Data.
 */
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.ReaderIndicators
{
	internal sealed class ClearAllCommand : Command
	{
		public ClearAllCommand(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.ReaderIndicators, ECommandAction.ClearArea, connector)
		{ }
	}
}
