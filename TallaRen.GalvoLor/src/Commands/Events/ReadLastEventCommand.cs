/*
 * Asks the controller for its most recent log event and parses the reply into an Event, returning
 * null when nothing usable comes back.
 */
using System.Diagnostics.CodeAnalysis;
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Events
{
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "It's checked in Command class.")]
	internal sealed class ReadLastEventCommand : Command
	{
		public ReadLastEventCommand(Connector connector)
			: base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.ReadLastEvent, connector)
		{ }

		public Event Get()
		{
			try
			{
				var eventt = new MessageReader(Send()).ReadEvent();
				// The raw status is cast to Event.EStatus, and an event with any status other than
				// Read is dropped as null.
				return (Event.EStatus)eventt.Status == Event.EStatus.Read ? eventt : null;
			}
			catch (GalvoLorException exception)
			{
				// An empty log or a wrong event number means there is no event, so the result is
				// null; any other GalvoLorException is rethrown unchanged.
				if (exception.Error == EErrors.EmptyLogFile || exception.Error == EErrors.WrongEventNumber)
					return null;

				throw;
			}
		}
	}
}
