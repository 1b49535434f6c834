/*
 * Sends the connector's current symmetric key to the controller in the SetCryptographicKey
 * command.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class CryptographicKeySetter : Command
	{
		public CryptographicKeySetter(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.SetCryptographicKey, connector)
		{
			// The key array is captured here, so assigning a different key on the connector
			// afterwards does not change this command's payload.
			key = connector.Cryptography.Key;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.WriteReserved(1);
				// The payload is one reserved byte, one length byte, then the key bytes; for
				// example, a 32-byte key gives 1 + 1 + 32 = 34 bytes.
				writer.Write((byte)key.Length);
				writer.Write(key);

				return writer.Message;
			}
		}

		private readonly byte[] key;
	}
}
