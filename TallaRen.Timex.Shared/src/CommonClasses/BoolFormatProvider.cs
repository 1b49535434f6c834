/*
 * Renders booleans as localized "yes" or "no" text in composite formatting and passes other values
 * through their own ToString. Building one applies the local culture to the current thread and
 * keeps reapplying it whenever that culture changes.
 */
using System;
using TallaRen.Timex.Shared.Resources;

namespace TallaRen.Timex.Shared.CommonClasses
    {
    public sealed class BoolFormatProvider : IFormatProvider, ICustomFormatter
        {
        public BoolFormatProvider()
            {
            LocalCulture.SetThreadCulture();
            LocalCulture.Changed += LocalCulture.SetThreadCulture;
            }

        public string Format(string formatString, object arg, IFormatProvider formatProvider)
            {
            if (!(arg is bool))
                return arg.ToString();

            return GetLocalizeBoolValue(Convert.ToBoolean(arg));
            }

        public object GetFormat(Type type)
            {
            // Returning itself for any requested type lets String.Format pick it up as the
            // ICustomFormatter.
            return this;
            }

        public static string GetLocalizeBoolValue(bool value)
            {
            // False maps to ResManager.No and true to ResManager.Yes.
            return value == false ? ResManager.No : ResManager.Yes;
            }
        }
    }
