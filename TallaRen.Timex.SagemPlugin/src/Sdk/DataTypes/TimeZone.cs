using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SagemPlugin.Sdk.DataTypes
{
	/// <summary>
	/// An access time zone: the intervals of each day of the week when it lets users in.
	/// </summary>
	[Serializable]
	public sealed class TimeZone
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public List<Tuple<DayOfWeek, TimeSpan, TimeSpan>> Intervals { get; set; } = new List<Tuple<DayOfWeek, TimeSpan, TimeSpan>>();
	}
}
