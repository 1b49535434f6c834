/*
 * Links a property to an IDeviceInfo property by name and uses reflection to tell whether a given
 * device supports the property it marks.
 */
using System;
using System.Reflection;
using TallaRen.Timex.Common.ExternalSystems;

namespace TallaRen.Timex.PullZKPlugin.CommonClasses
{
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class IDeviceInfoPropertyAttribute : Attribute
    {
        readonly string deviceInfoPropertyName;

        public IDeviceInfoPropertyAttribute(string deviceInfoPropertyName)
        {
            this.deviceInfoPropertyName = deviceInfoPropertyName;
        }

        public bool IsDeviceSupportProperty(IDeviceInfo info)
        {
            var property = typeof(IDeviceInfo).GetProperty(deviceInfoPropertyName);
            // A bool counts as support when true, and an int when above zero. Any other type gives
            // false, and a name that IDeviceInfo lacks fails here.
            if (property.PropertyType == typeof(bool))
                return (bool)property.GetValue(info);
            return property.PropertyType == typeof(int) && (int)property.GetValue(info) > 0;
        }
    }
}
