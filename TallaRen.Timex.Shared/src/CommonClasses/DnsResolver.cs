using System;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static class DnsResolver
    {
        /// <summary>
        /// Whether the text is a well-formed host name or IP address; nothing is looked up.
        /// </summary>
        public static bool IsValidHostName(string hostName)
        {
            return Uri.CheckHostName(hostName) != UriHostNameType.Unknown;
        }
    }
}
