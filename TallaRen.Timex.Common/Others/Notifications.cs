using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.Events;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// Turns the objects of a commit into notifications: a class marked [Notification] is notified under the
    /// plural name it is published by ([SDKClass]); a class of several event types, under the name of the event
    /// type the object holds.
    /// </summary>
    internal static class Notifications
    {
        public static void Publish(IEnumerable<XPObject> committed)
        {
            committed.Select(item => new { item.Oid, Type = GetNotificationType(item) })
                .Where(item => item.Type != null)
                .GroupBy(item => item.Type.Value, item => item.Oid)
                .ToList()
                .ForEach(group => Extensions.Notify(group.Key, group.Distinct().ToArray()));
        }

        private static ENotificationType? GetNotificationType(XPObject item)
        {
            var type = item.GetType();
            if (!type.IsDefined(typeof(NotificationAttribute), true))
            {
                return null;
            }

            var published = type.GetCustomAttributes(typeof(SDKClassAttribute), true).Cast<SDKClassAttribute>().ToList();
            var attribute = published.Count == 1
                ? published[0]
                : published.OfType<SDKEventTypeAttribute>().FirstOrDefault(candidate => candidate.CriteriaOperandValues
                    .All(value => Equals(type.GetProperty(value.Key)?.GetValue(item), value.Value)));
            return attribute != null && Enum.TryParse(attribute.FriendlyNameInPlural, out ENotificationType notification)
                ? notification
                : (ENotificationType?) null;
        }
    }
}
