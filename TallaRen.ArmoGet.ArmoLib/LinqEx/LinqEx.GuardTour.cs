using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// The values of the enum, ordered by value (the order of declaration where the members are numbered in it).
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
