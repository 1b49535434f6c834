/*
 * Enables or disables encryption on the controller. The payload is the requested state byte
 * followed by a one-byte code for the cipher type currently set on the connector.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class CryptographyStateChanger : Command
	{
		public CryptographyStateChanger(ECryptographicState state, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ChangeCryptographyState, connector)
		{
			this.state = state;
			// The cipher type is read from the connector once, at construction, not when the
			// payload is built.
			type = connector.Cryptography.CryptographicType;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write((byte)state);
				writer.Write(GetMelradexType(type));
				return writer.Message;
			}
		}

		/// <summary>
		/// Maps AES128, AES192 and AES256 to the device codes 1, 2 and 3. Any other type throws
		/// ArgumentOutOfRangeException while Data is being built.
		/// </summary>
		private static byte GetMelradexType(ECryptographicType cryptographicType)
		{
			switch (cryptographicType)
			{
				case ECryptographicType.AES128:
					return 1;
				case ECryptographicType.AES192:
					return 2;
				case ECryptographicType.AES256:
					return 3;
				default:
					throw new ArgumentOutOfRangeException("cryptographicType", cryptographicType, null);
			}
		}

		private readonly ECryptographicState state;
		private readonly ECryptographicType type;
	}
}
