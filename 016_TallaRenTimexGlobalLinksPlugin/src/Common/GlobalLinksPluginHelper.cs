using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.GlobalLinksPlugin.Common
{
    internal static class GlobalLinksPluginHelper
    {
        /// <summary>
        /// The Oids of the notification, handed on the synchronization context of the caller (the UI thread of
        /// a settings screen).
        /// </summary>
        public static IObservable<IEnumerable<int>> GetObservableCurrentSyncContext(ENotificationType type)
        {
            return type.GetObserver().ObserveOn(SynchronizationContext.Current);
        }

        /// <summary>
        /// The Oids of any of the notifications.
        /// </summary>
        public static IObservable<IEnumerable<int>> GetAggregateObservable(this IEnumerable<ENotificationType> types)
        {
            return types.Select(type => type.GetObserver()).Merge();
        }
    }
}
