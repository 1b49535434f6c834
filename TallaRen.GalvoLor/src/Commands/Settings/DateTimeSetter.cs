/*
 * Sets the controller's clock by sending the Add action in the Settings group; the payload is the
 * given time as serialized by MessageWriter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class DateTimeSetter : Command
	{
		public DateTimeSetter(DateTime time, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.Add, connector)
		{
			this.time = time;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				// The time is sent exactly as given, with no local-to-UTC conversion here.
				writer.Write(time);
				return writer.Message;
			}
		}

		private readonly DateTime time;
	}
}
