/*
 * Builds a read request whose payload is just the record number, serialized by MessageWriter; the
 * action and connector pass unchanged to ReadCommand.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Account
{
	internal sealed class ReadByNumberCommand : ReadCommand
	{
		public ReadByNumberCommand(int number, ECommandAction command, Connector connector)
			: base(command, connector)
		{
			this.number = number;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write(number);
				return writer.Message;
			}
		}

		private readonly int number;
	}
}
