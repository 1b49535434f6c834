using System;

namespace TallaRen.Timex.Common.Others
{
    public static partial class CommonShared
    {
        /// <summary>
        /// The server's time in UTC, as the unit of work's store gives it.
        /// </summary>
        public static DateTime GetServerUTC(TimexUnitOfWork uow)
        {
            return uow.GetServerUTC();
        }
    }
}
