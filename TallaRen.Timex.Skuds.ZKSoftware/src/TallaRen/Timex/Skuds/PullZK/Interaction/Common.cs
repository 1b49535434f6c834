/*
 * Shared helpers for the PullZK interaction code: calendar-free second counts, checks that turn
 * negative return codes and missing dictionary keys into PullZKException, and a Wiegand
 * type-to-string conversion.
 */
using System.Collections.Generic;

namespace TallaRen.Timex.Skuds.PullZK.Interaction
{
  /// <summary>
  /// Common functionality
  /// </summary>
  static class Common
  {
    #region Time constants

    public const int SecInDay = 24 * SecInHour;
    public const int SecInHour = 60 * SecInMin;
    public const int SecInMin = 60;
    /// <summary>
    /// A month is counted as 31 days (2,678,400 s), so a year here is 372 days, not a calendar
    /// year.
    /// </summary>
    public const int SecInMonth = 31 * SecInDay;
    public const int SecInYear = 12 * SecInMonth;

    #endregion

    public static void CheckRet(int ret)
    {
      // Zero and positive codes pass silently.
      if (ret < 0)
      {
        throw new PullZKException(ret);
      }
    }

    internal static string GetDictValue<T>(IDictionary<T, string> dict, T param)
    {
      if (dict.ContainsKey(param))
      {
        return dict[param];
      }
      // A missing key throws rather than returning null.
      throw new PullZKException(-1L);
    }

	public static string ConvertFromWiegandFormatType(this TallaRen.Timex.Shared.XPO.TerminalWiegandType type, string customFormat)
			{
			if (type == TallaRen.Timex.Shared.XPO.TerminalWiegandType.Manual)
				{
				// Manual returns the caller's format unchanged; other types return their enum
				// name.
				return customFormat;
				}

			return type.ToString();
			}
  }
}
