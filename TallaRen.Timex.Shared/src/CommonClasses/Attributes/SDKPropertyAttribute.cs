using System;

namespace TallaRen.Timex.Shared.CommonClasses.Attributes
{
    /// <summary>
    /// Publishes a property of an SDK class, under FriendlyName when it is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SDKPropertyAttribute : Attribute
    {
        public string FriendlyName { get; set; }

        public bool IsReadOnlyProperty { get; set; }

        /// <summary>
        /// The value is a delayed one and is sent only when asked for.
        /// </summary>
        public bool IsDelayed { get; set; }

        /// <summary>
        /// Objects can be looked up by this value as their integration ID.
        /// </summary>
        public bool IsGetByIntegrationId { get; set; }
    }
}
