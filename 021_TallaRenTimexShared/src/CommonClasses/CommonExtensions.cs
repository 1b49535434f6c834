using System;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static class CommonExtensions
    {
        /// <summary>
        /// Writes the exception to the application's log.
        /// </summary>
        public static void Log(this Exception exception)
        {
            TimexLog.Application.LogException(exception);
        }
    }
}
