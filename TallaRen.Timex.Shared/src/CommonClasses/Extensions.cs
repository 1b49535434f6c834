using System;
using System.Linq;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static class Extensions
    {
        /// <summary>
        /// Joins the parts that are not null or empty; no such part gives an empty string.
        /// </summary>
        public static string JoinNonEmptyStrings(string separator, params string[] values)
        {
            return string.Join(separator, values.Where(item => !string.IsNullOrEmpty(item)));
        }

        /// <summary>
        /// Writes the exception to the application's log.
        /// </summary>
        public static void Log(this Exception exception)
        {
            TimexLog.Application.LogException(exception);
        }
    }
}
