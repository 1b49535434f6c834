using System;
using Ralsalio.ValsaRen.Maci;

namespace TallaRen.Timex.SagemPlugin.Sdk.DataTypes
{
	/// <summary>
	/// An entry of the terminal's log: its time on the terminal's clock, the T&amp;A key chosen, the
	/// user's id and what the control gave.
	/// </summary>
	[Serializable]
	public sealed class SagemEvent
	{
		public DateTime Time { get; set; }

		public string TAKey { get; set; }

		public string UserId { get; set; }

		public LogAction Type { get; set; }
	}
}
