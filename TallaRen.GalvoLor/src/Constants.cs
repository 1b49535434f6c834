/*
 * Gathers fixed numeric limits for the controller: maximum counts of doors, relays, zones, inputs,
 * holidays, access types, reader groups and time slots.
 */
namespace TallaRen.GalvoLor
{
	public static class Constants
	{
		public const int MaxReaderGroupsCount = 8;
		public const int MaxIntervalsPerDayCount = 5;
		public const int MaxDoorsCount = 64;
		public const int MaxRelaysCount = 64;
		public const int MaxAccessTypes = 32;
		public const int MaxZonesCount = 256;
		public const int IntervalsPerZone = 40;
		/// <summary>
		/// Unlike the other members, 250 is a status code and not a count.
		/// </summary>
		public const byte MessageControllerStatus = 250; //Сообщение
		public const int MaxInputsCount = 12;
		public const int MaxHolidaysCount = 32;
		public const int MaxTimeSlotPerWeekCount = 8;
	}
}
