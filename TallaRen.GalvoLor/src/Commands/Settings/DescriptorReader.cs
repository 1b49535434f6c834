/*
 * Reads the controller's descriptor, a fixed-layout block of network, input, version and status
 * fields, and unpacks it into a Descriptor. Get reads the reply strictly in sequence and skips
 * reserved spans, so every field's position depends on each read before it. Reading the descriptor
 * also records the firmware version on the connector's VersionAuditor.
 */
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Settings
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class DescriptorReader : Command
	{
		public DescriptorReader(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ReadDescriptor, connector)
		{
			this.connector = connector;
		}

		public Descriptor Get()
		{
			var reply = new MessageReader(Send());

			var descriptor = new Descriptor { Number = reply.ReadUint() };

			// UDP
			reply.ReadBool();
			descriptor.PushStatusInterval = reply.ReadByte();
			// These three skipped bytes are where DescriptorSetter writes two reserved bytes and
			// the IP-version byte.
			reply.Skip(3);

			// Ethernet
			descriptor.PushOn = reply.ReadBool();
			// Matches the ten reserved bytes DescriptorSetter writes after PushOn.
			reply.Skip(10);
			descriptor.IP = reply.ReadIP();
			descriptor.Mask = reply.ReadIP();
			descriptor.Gateway = reply.ReadIP();
			descriptor.Port = reply.ReadUshort();
			descriptor.ServerPort = reply.ReadUshort();
			descriptor.ServerIP = reply.ReadIP();
			descriptor.MacAddress = reply.Dequeue(6);

			// Wiegand

			descriptor.InputResistor1 = reply.ReadUshort();
			descriptor.InputResistor2 = reply.ReadUshort();
			descriptor.InputResistor3 = reply.ReadUshort();
			descriptor.InputSupplyVoltage = reply.ReadFloat();
			descriptor.WiegandImpulseSignalMax = reply.ReadUshort();
			descriptor.WiegandImpulseTimeoutMax = reply.ReadUshort();
			descriptor.WiegandTimeout = reply.ReadUshort();
			reply.Skip(2);

			// Controller unit
			descriptor.HardwareVersion = reply.ReadUint();
			// The firmware version also goes into connector.VersionAuditor, so each descriptor
			// read refreshes the version the auditor holds.
			descriptor.FirmwareVersion = connector.VersionAuditor.FirmwareVersion = reply.ReadUint();
			reply.Skip(24);

			descriptor.BootloaderVersion = reply.ReadUint();
			descriptor.RebootsNumber = reply.ReadInt();
			descriptor.ProcessorID = reply.ReadDecimal(3);
			descriptor.LastStartTime = reply.ReadDateTime();

			// Alarms

			reply.Skip(36);

			// Info
			descriptor.IsCryptOn = reply.ReadBool();

			return descriptor;
		}

		private readonly Connector connector;
	}
}
