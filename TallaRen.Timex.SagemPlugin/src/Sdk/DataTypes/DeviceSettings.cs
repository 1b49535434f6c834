using System;

namespace TallaRen.Timex.SagemPlugin.Sdk.DataTypes
{
	/// <summary>
	/// The terminal settings Timex sets; null leaves a setting the terminal does not have alone.
	/// </summary>
	[Serializable]
	public sealed class DeviceSettings
	{
		public bool? TAMode { get; set; }

		public bool? TAExtendedMode { get; set; }
	}
}
