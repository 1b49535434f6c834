using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Events
{
	/// <summary>
	/// Reads one event from the device log by its number.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class ReadEventsCommand : Command
	{
		public ReadEventsCommand(int number, Connector connector)
		: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ReadEvents, connector)
		{
			this.number = number;
		}

		/// <summary>
		/// The request body is the event number only.
		/// </summary>
		protected override IEnumerable<byte> Data
		{
			get
			{
				var writer = new MessageWriter();
				writer.Write(number);
				return writer.Message;
			}
		}

		/// <summary>
		/// Returns null when the device reports an empty log or a wrong event number, or when the
		/// event status is anything other than Read. Any other GalvoLorException reaches the
		/// caller.
		/// </summary>
		public Event Get()
		{
			try
			{
				var eventt = new MessageReader(Send()).ReadEvent();
				return (Event.EStatus)eventt.Status == Event.EStatus.Read ? eventt : null;
			}
			catch (GalvoLorException exception)
			{
				if (exception.Error == EErrors.EmptyLogFile || exception.Error == EErrors.WrongEventNumber)
					return null;

				throw;
			}
		}

		private readonly int number;
	}
}
