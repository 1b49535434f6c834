namespace TallaRen.Timex.Shared.CommonClasses.Attributes.Notification
{
    /// <summary>
    /// Notifications of a class: one kind of change notification per class.
    /// </summary>
    public class BaseNotificationProvider
    {
    }

    /// <summary>
    /// Notifications of a class that holds several event types.
    /// </summary>
    public class MultipleNotificationProvider : BaseNotificationProvider
    {
    }

    /// <summary>
    /// Notifications of external system plugins.
    /// </summary>
    public class ExternalSystemPluginNotificationProvider : BaseNotificationProvider
    {
    }
}
