using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Newtonsoft.Json;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.Common.Others
{
    public static class Extensions
    {
        /// <summary>
        /// Every notification of the process: the type and the Oids of the objects that changed.
        /// </summary>
        private static readonly Subject<KeyValuePair<ENotificationType, int[]>> Notifications = new Subject<KeyValuePair<ENotificationType, int[]>>();

        /// <summary>
        /// The Oids of the objects of this notification type that each commit of the data store added, changed or
        /// deleted.
        /// </summary>
        public static IObservable<IEnumerable<int>> GetObserver(this ENotificationType type)
        {
            return Notifications.Where(item => item.Key == type).Select(item => (IEnumerable<int>) item.Value);
        }

        /// <summary>
        /// Hands the changed Oids to the observers of the notification type.
        /// </summary>
        internal static void Notify(ENotificationType type, int[] ids)
        {
            lock (Notifications)
            {
                Notifications.OnNext(new KeyValuePair<ENotificationType, int[]>(type, ids));
            }
        }

        /// <summary>
        /// The object the JSON text holds, or the type's default when the text is not JSON of that type.
        /// </summary>
        public static T SafeJsonDeserialize<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }
}
