/*
 * Pairs a notification query with a builder of a change query for a given version.
 */
using System;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed class QueryHolder
    {
        public string NotificationQuery { get; set; }
        public Func<long, string> GetDataQuery { get; set; }
    }
}
