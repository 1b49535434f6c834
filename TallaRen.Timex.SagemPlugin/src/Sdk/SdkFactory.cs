namespace TallaRen.Timex.SagemPlugin.Sdk
{
	/// <summary>
	/// Creates and releases the terminal drivers.
	/// </summary>
	internal static class SdkFactory
	{
		#region Public Members

		/// <summary>
		/// A driver connected to the terminal at this address.
		/// </summary>
		public static ISagemSdk Create(string ip, int port)
		{
			return new SagemSdk(ip, port);
		}

		public static void Realese(ISagemSdk sdk)
		{
			sdk.Dispose();
		}

		#endregion
	}
}
