/*
 * Sends an IP address to the controller, preceded by two reserved bytes. The caller chooses the
 * action, such as SetIp or SetServerIp, so the payload layout is the same for either.
 */
using System.Collections.Generic;
using System.Net;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class IPAddressSetter : Command
	{
		public IPAddressSetter(IPAddress ip, ECommandAction command, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, command, connector)
		{
			this.ip = ip;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				// Two reserved bytes always come before the address.
				writer.WriteReserved(2);
				writer.Write(ip);
				return writer.Message;
			}
		}

		private readonly IPAddress ip;
	}
}
