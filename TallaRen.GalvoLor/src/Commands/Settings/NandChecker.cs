/*
 * Runs the controller's NAND integrity check and reads a two-byte result.
 */
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class NandChecker : Command
	{
		public NandChecker(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.CheckNand, connector)
		{ }

		public bool? Get()
		{
			var reply = new MessageReader(Send());
			var operationCompleted = reply.ReadByte();
			var status = reply.ReadByte();
			// If the first byte is 1, the result is whether the status byte is 1; any other first
			// byte gives null, with no verdict.
			if (operationCompleted == 1)
				return status == 1;

			return null;
		}
	}
}
