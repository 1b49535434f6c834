using System.Collections.Generic;

namespace TallaRen.Timex.Common.Plugin
{
    /// <summary>
    /// The settings of an operation on external system objects: the Oids of the objects it is done on, and the
    /// operation's own settings as text.
    /// </summary>
    public sealed class PluginOperationProperties
    {
        public HashSet<int> ExternalSystemOids { get; set; } = new HashSet<int>();

        public string OperationSettings { get; set; }
    }
}
