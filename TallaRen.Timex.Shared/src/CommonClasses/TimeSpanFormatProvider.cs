/*
 * Formats TimeSpan values as their total minutes using the invariant culture, so 1 h 30 min gives
 * "90" and 90 seconds gives "1.5". Other values use ToString, and null gives an empty string. Like
 * the boolean formatter, construction applies and tracks the local thread culture.
 */
using System;
using System.Globalization;

namespace TallaRen.Timex.Shared.CommonClasses
    {
    public sealed class TimeSpanFormatProvider : IFormatProvider, ICustomFormatter
        {
        public TimeSpanFormatProvider()
            {
            LocalCulture.SetThreadCulture();
            LocalCulture.Changed += LocalCulture.SetThreadCulture;
            }

        public string Format(string formatString, object arg, IFormatProvider formatProvider)
            {
            if (arg is TimeSpan)
                arg = ((TimeSpan)arg).TotalMinutes.ToString(CultureInfo.InvariantCulture);

            return arg == null ? string.Empty : arg.ToString();
            }

        public object GetFormat(Type type)
            {
            // Returning itself for every type makes composite formatting call Format above.
            return this;
            }
        }
    }
