using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TallaRen.ArmoGet.ArmoLib.LinqEx
{
    public static partial class LinqEx
    {
        /// <summary>
        /// Runs the action on the value and returns the value.
        /// </summary>
        public static T Do<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }

        /// <summary>
        /// The member's attribute of the type (inherited ones too), or null when it has none.
        /// </summary>
        public static T GetAttribute<T>(this MemberInfo member)
            where T : Attribute
        {
            return member.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The value of the enum that the text names; other text throws ArgumentException.
        /// </summary>
        public static T Parse<T>(this string value)
            where T : struct
        {
            return (T) Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// The values of the enum that are not marked [Obsolete], in declaration order.
        /// </summary>
        public static IEnumerable<T> GetEnumNotObsoleteValues<T>()
            where T : struct
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => !field.IsDefined(typeof(ObsoleteAttribute), false))
                .Select(field => (T) field.GetValue(null))
                .ToList();
        }
    }
}
