/*
 * Reads the green LED, red LED and buzzer settings that the controller ties to one event. The
 * constructor rejects events that are not in ReaderIndicatorConfig.RelevantEvents. Data sends the
 * event as a single byte. Get parses three blocks of mask, period and count, in the order green,
 * red, buzzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using static TallaRen.GalvoLor.Data.Event;

namespace TallaRen.GalvoLor.Commands.ReaderIndicators
{
	internal sealed class LoadCommand : Command
	{
		public LoadCommand(EEventType targetEvent, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.ReaderIndicators, ECommandAction.Read, connector)
		{
			// The check runs before anything is sent, so an unsuitable event throws a plain
			// Exception here and never reaches the device.
			if (ReaderIndicatorConfig.RelevantEvents.Contains(targetEvent))
				this.targetEvent = targetEvent;
			else
				throw new Exception(string.Format("Event {0} is bad target for reader indicator configuration", targetEvent));
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write((byte)targetEvent);
				return writer.Message;
			}
		}

		public ReaderIndicatorConfig Get()
		{
			var reader = new MessageReader(Send());
			var config = new ReaderIndicatorConfig();

			// ReSharper disable once RedundantAssignment
			var mask = reader.ReadUint();
			var period = reader.ReadByte();
			// Count arrives as an unsigned byte and is reinterpreted as signed, so 0xFF becomes
			// -1; StoreCommand casts it back to byte the same way.
			var count = (sbyte)reader.ReadByte();
			config[ReaderIndicatorType.GreenLed] = new ReaderIndicator(mask, period, count);

			mask = reader.ReadUint();
			period = reader.ReadByte();
			count = (sbyte)reader.ReadByte();
			config[ReaderIndicatorType.RedLed] = new ReaderIndicator(mask, period, count);

			mask = reader.ReadUint();
			period = reader.ReadByte();
			count = (sbyte)reader.ReadByte();
			config[ReaderIndicatorType.Buzzer] = new ReaderIndicator(mask, period, count);

			return config;
		}

		private readonly EEventType targetEvent;
	}
}
