/*
 * Switches the controller's timezone-driven door block/unblock mode on or off by sending the
 * BlockUnblockDoor action with a single bool payload.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class BlockUnblockDoorSetter : Command
	{
		public BlockUnblockDoorSetter(bool isEnabled, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.BlockUnblockDoor, connector)
		{
			this.isEnabled = isEnabled;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				// The flag is the whole payload; its byte form is whatever
				// MessageWriter.Write(bool) produces.
				writer.Write(isEnabled);
				return writer.Message;
			}
		}

		private readonly bool isEnabled;
	}
}
