using System;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Ralsalio.ValsaRen.Maci;

namespace TallaRen.Timex.SagemPlugin.Sdk.DataTypes
{
	/// <summary>
	/// A finger template and its format. The data model keeps it binary-serialized (the employee's
	/// SagemProps.FirstFingerWablon and SecondFingerWablon), as the database patch writes it too.
	/// </summary>
	[Serializable]
	public sealed class Fingerprint
	{
		public byte[] Template { get; set; }

		public BioDataFormat Type { get; set; }

		public byte[] SerializeFingerprint()
		{
			using (var stream = new MemoryStream())
			{
				CreateFormatter().Serialize(stream, this);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The fingerprint that SerializeFingerprint gave these bytes for; null gives null.
		/// </summary>
		public static Fingerprint DeserializeFingerprint(byte[] data)
		{
			if (data == null)
				return null;
			using (var stream = new MemoryStream(data))
				return (Fingerprint)CreateFormatter().Deserialize(stream);
		}

		private static BinaryFormatter CreateFormatter()
		{
			return new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
		}
	}
}
