/*
 * Turns event pushing on or off by sending Add in the PushControl group with the new value as a
 * single bool; PushControlReader reads the same setting back.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class PushControlSetter : Command
	{
		public PushControlSetter(bool newValue, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.PushControl, ECommandAction.Add, connector)
		{
			// The value is fixed at construction, so sending a different value needs a new
			// instance.
			this.newValue = newValue;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write(newValue);
				return writer.Message;
			}
		}

		private readonly bool newValue;
	}
}
