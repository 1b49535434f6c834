/*
 * Writes to the controller the green LED, red LED and buzzer settings for one event. The target
 * event is checked against ReaderIndicatorConfig.RelevantEvents in the constructor. Data lays out
 * the event byte and then mask, period and count for each indicator, in the same order LoadCommand
 * reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using static TallaRen.GalvoLor.Data.Event;

namespace TallaRen.GalvoLor.Commands.ReaderIndicators
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class StoreCommand : Command
	{
		public StoreCommand(ReaderIndicatorConfig config, EEventType targetEvent, Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.ReaderIndicators, ECommandAction.Add, connector)
		{
			this.config = config;
			// Unlike LoadCommand, the error message shows both the event name and its numeric byte
			// value.
			if (!ReaderIndicatorConfig.RelevantEvents.Contains(targetEvent))
				throw new Exception(string.Format("Event {0}({1}) is bad target for reader indicator configuration", targetEvent, (byte)targetEvent));

			this.targetEvent = targetEvent;
		}

		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write((byte)targetEvent);

				// The indexer is read for all three indicator types, so the config must hold an
				// entry for each of them when the payload is built.
				writer.Write(config[ReaderIndicatorType.GreenLed].Mask);
				writer.Write(config[ReaderIndicatorType.GreenLed].Period);
				// Count is cast to byte, so a negative count such as -1 goes out as 0xFF, the byte
				// LoadCommand turns back into -1.
				writer.Write((byte)config[ReaderIndicatorType.GreenLed].Count);

				writer.Write(config[ReaderIndicatorType.RedLed].Mask);
				writer.Write(config[ReaderIndicatorType.RedLed].Period);
				writer.Write((byte)config[ReaderIndicatorType.RedLed].Count);

				writer.Write(config[ReaderIndicatorType.Buzzer].Mask);
				writer.Write(config[ReaderIndicatorType.Buzzer].Period);
				writer.Write((byte)config[ReaderIndicatorType.Buzzer].Count);

				return writer.Message;
			}
		}

		private readonly ReaderIndicatorConfig config;
		private readonly EEventType targetEvent;
	}
}
