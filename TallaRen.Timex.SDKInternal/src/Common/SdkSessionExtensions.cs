using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SDKInternal.Common
{
    public static class SdkSessionExtensions
    {
        private const int PackSize = 100;

        /// <summary>
        /// Every object a GetPack* call of the SDK service gives, read pack by pack in the session.
        /// </summary>
        public static List<T> GetAllElements<T>(this string session, Func<string, int, int, string, T[]> getPack)
        {
            var all = new List<T>();
            T[] pack;
            do
            {
                pack = getPack(session, PackSize, all.Count, null);
                all.AddRange(pack);
            }
            while (pack.Length == PackSize);

            return all;
        }
    }
}
