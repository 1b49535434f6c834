/*
 * Uploads a firmware image to the controller as a series of UpdateFirmware commands. Run splits
 * the image into a first part of 128 bytes and batches of 256 bytes for the rest. It sends the
 * first part together with the batch count, then sends each batch in order with its index, marking
 * the final batch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using MoreLinq;

namespace TallaRen.GalvoLor.Commands.Settings
{
	internal sealed class FirmwareUpdater
	{
		public FirmwareUpdater(byte[] firmware, Connector connector)
		{
			this.firmware = firmware;
			this.connector = connector;
		}

		public void Run()
		{
			const int firstPartSize = 128;
			const int remainedPartsSize = 256;

			// Example: a 1000-byte image leaves 872 bytes after the first part, giving batches of
			// 256, 256, 256 and 104 bytes, so the count is 4.
			var remainingPackages = firmware
				.Skip(firstPartSize)
				.Batch(remainedPartsSize)
				.ToList();

			// The first packet carries remainingPackages.Count, so the batches must be built
			// before it is sent.
			new FirstPartSender(firmware.Take(firstPartSize).ToList(), remainingPackages.Count, connector).Send();

			// Indexes start at 0, and only index Count - 1 gets the last-part header. An image of
			// 128 bytes or fewer yields no batches, so only the first packet is sent.
			EnumerableEx.ForEach(remainingPackages,
				(item, index) =>
					new RemainedPartSender(item.ToList(), index, index == remainingPackages.Count - 1, connector).Send());
		}

		[SuppressMessage("Microsoft.Design",
			"CA1062:Validate arguments of public methods",
			Justification = "It's checked in Command class.")]
		private sealed class FirstPartSender : Command
		{
			public FirstPartSender(List<byte> firstPart, int partsCount, Connector connector)
				: base(ECommandType.ServiceCommand, EGroupCommandType.Settings,
					ECommandAction.UpdateFirmware, connector)
			{
				this.firstPart = firstPart;
				this.partsCount = partsCount;
			}

			protected override IEnumerable<byte> Data
			{
				get
				{
					const byte firstPacketHeader = 0xF1;

					var writer = new MessageWriter();
					writer.Write(firstPacketHeader);
					// Writes image bytes 0 to 3, then partsCount in place of image bytes 4 to 7,
					// which are not sent, then every byte from 8 onward.
					EnumerableEx.ForEach(firstPart.Take(4), writer.Write);
					writer.Write(partsCount);
					EnumerableEx.ForEach(firstPart.Skip(8), writer.Write);
					return writer.Message;
				}
			}

			private readonly List<byte> firstPart;
			private readonly int partsCount;
		}

		[SuppressMessage("Microsoft.Design",
			"CA1062:Validate arguments of public methods",
			Justification = "It's checked in Command class.")]
		private sealed class RemainedPartSender : Command
		{
			public RemainedPartSender(List<byte> part, int number, bool isLastPart, Connector connector)
				: base(ECommandType.ServiceCommand, EGroupCommandType.Settings,
					ECommandAction.UpdateFirmware, connector)
			{
				this.part = part;
				this.number = number;
				this.isLastPart = isLastPart;
			}

			protected override IEnumerable<byte> Data
			{
				get
				{
					const byte remainedPacketHeader = 0xF2,
						lastPacket = 0xF3;

					var writer = new MessageWriter();
					// 0xF2 marks an intermediate batch and 0xF3 the final one; the first packet
					// uses 0xF1.
					writer.Write(isLastPart ? lastPacket : remainedPacketHeader);
					writer.Write(number);
					// The batch length is written as an int ahead of the data bytes.
					writer.Write(part.Count);
					part.ForEach(writer.Write);

					return writer.Message;
				}
			}

			private readonly bool isLastPart;
			private readonly int number;
			private readonly List<byte> part;
		}

		private readonly Connector connector;
		private readonly byte[] firmware;
	}
}
