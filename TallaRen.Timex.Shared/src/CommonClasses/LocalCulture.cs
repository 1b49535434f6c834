using System;
using System.Globalization;
using System.Threading;

namespace TallaRen.Timex.Shared.CommonClasses
{
	public static class LocalCulture
	{
		public const int LCIDruRU = 0x0019;
		static int _cultureInfo;

		public static event Action Changed;
		public static event Action AfterChanged;

		public static string CultureInfoString
		{
			get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName; }
		}

		/// <summary>
		/// Ru is default culture
		/// </summary>
		public static bool IsDefaultCulture
		{
			get { return CultureInfo == LCIDruRU; }
		}

		public static int CultureInfo
		{
			get { return _cultureInfo; }
			set
			{
				if (_cultureInfo == value)
					return;
				// Setting 0x0419 stores 0x0019, so IsDefaultCulture is then true, and a later set
				// of either value returns early without raising events.
				_cultureInfo = value == 0x0419 ? LCIDruRU : value;
				SetThreadCulture();
				InvokeChanged();
			}
		}

		/// <summary>
		/// Every Changed handler runs before any AfterChanged handler.
		/// </summary>
		private static void InvokeChanged()
		{
			Changed?.Invoke();
			AfterChanged?.Invoke();
		}

		public static void SetThreadCulture()
		{
			// Zero means no culture has been set yet, so the thread keeps its existing cultures.
			if (_cultureInfo == 0)
				return;
			// Only the calling thread's cultures change.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo);
			Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo);
		}
	}
}
