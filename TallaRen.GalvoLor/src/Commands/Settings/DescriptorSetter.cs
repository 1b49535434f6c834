/*
 * Writes a Descriptor to the controller. It lays out the writable front of the block that
 * DescriptorReader parses: the number and push settings, then Ethernet addresses, ports and MAC,
 * then input resistor, supply voltage and Wiegand timing values. Version, reboot, processor and
 * status fields are not sent.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class DescriptorSetter : Command
	{
		public DescriptorSetter(Descriptor descriptor, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.SetDescriptor, connector)
		{
			this.descriptor = descriptor;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				// The IP-version byte is fixed at 4, matching the IPv4 addresses written below.
				const IPVer IP_VERSION = IPVer.V4;

				var writer = new MessageWriter();
				writer.Write(descriptor.Number);
				// The constant true fills the spot where DescriptorReader reads a bool and
				// discards it.
				writer.Write(true);
				writer.Write(descriptor.PushStatusInterval);
				// Two reserved bytes plus the IP-version byte fill the three bytes the reader
				// skips after PushStatusInterval.
				writer.WriteReserved(2);

				writer.Write((byte)IP_VERSION);
				writer.Write(descriptor.PushOn);
				writer.WriteReserved(10);
				writer.Write(descriptor.IP);
				writer.Write(descriptor.Mask);
				writer.Write(descriptor.Gateway);
				writer.Write(descriptor.Port);
				writer.Write(descriptor.ServerPort);
				writer.Write(descriptor.ServerIP);
				writer.Write(descriptor.MacAddress);

				writer.Write(descriptor.InputResistor1);
				writer.Write(descriptor.InputResistor2);
				writer.Write(descriptor.InputResistor3);
				writer.Write(descriptor.InputSupplyVoltage);
				writer.Write(descriptor.WiegandImpulseSignalMax);
				writer.Write(descriptor.WiegandImpulseTimeoutMax);
				writer.Write(descriptor.WiegandTimeout);
				writer.WriteReserved(2);
				return writer.Message;
			}
		}

		private readonly Descriptor descriptor;

		private enum IPVer : byte
		{
			V4 = 4,
			V6 = 6
		}
	}
}
