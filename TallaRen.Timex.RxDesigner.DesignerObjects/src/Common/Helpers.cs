using System;
using System.ComponentModel;
using System.Linq;

namespace TallaRen.Timex.RxDesigner.Common
{
    public static class Helpers
    {
        /// <summary>
        /// The display names along a field path of the type, joined by dots: "Doljnost.Name" of an employee gives
        /// the display name of Doljnost, a dot and that of the post's Name. A part the type lacks stays as it is.
        /// </summary>
        public static string GetFullDisplayName(Type type, string fieldPath)
        {
            if (string.IsNullOrEmpty(fieldPath))
                return string.Empty;
            return string.Join(".", fieldPath.Split('.').Select(name =>
            {
                var property = type == null ? null : TypeDescriptor.GetProperties(type)[name];
                type = property?.PropertyType;
                return property?.DisplayName ?? name;
            }));
        }
    }
}
