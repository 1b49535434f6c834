using System;

namespace TallaRen.Timex.SagemPlugin.Sdk.DataTypes
{
	/// <summary>
	/// A user of the terminal's database: Name is the family name, FirstName the given name.
	/// </summary>
	[Serializable]
	public sealed class User
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string FirstName { get; set; }

		public string PinCode { get; set; }

		public string CardSn { get; set; }

		public DateTime? ExpiryDate { get; set; }

		public Fingerprint BioData1 { get; set; }

		public Fingerprint BioData2 { get; set; }
	}
}
