using System;

namespace TallaRen.Timex.Shared.CommonClasses.Attributes.Notification
{
    /// <summary>
    /// Names the provider that turns changes of the class into notifications for the clients.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NotificationAttribute : Attribute
    {
        public NotificationAttribute(Type providerType)
        {
            ProviderType = providerType;
        }

        public Type ProviderType { get; }
    }
}
