using System;

namespace TallaRen.Timex.Shared.CommonClasses.Attributes
{
    /// <summary>
    /// Publishes a persistent class through the SDK service under its friendly names, with the
    /// access methods that Property selects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SDKClassAttribute : Attribute
    {
        public string FriendlyName { get; set; }

        public string FriendlyNameInPlural { get; set; }

        public PropertyGenerator Property { get; set; }
    }
}
