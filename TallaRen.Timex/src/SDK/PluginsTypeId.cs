using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SDK
{
    /// <summary>
    /// The type identifiers (ExternalSystemPlugin attribute ids) of the product's own device plugins.
    /// </summary>
    public static class PluginsTypeId
    {
        /// <summary>
        /// The PullZK controllers' plugin.
        /// </summary>
        public const string PullZK = "18a20baa-8e94-4851-abca-0ac35ceb32f1";

        public static readonly List<Guid> TimexIds = new List<Guid> { new Guid(PullZK) };
    }
}
