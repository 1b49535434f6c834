using System.Collections.Generic;

namespace TallaRen.Timex.SDK.GlobalLink.Service
{
    /// <summary>
    /// What a trigger found in one check: whether it fired, and one result string per finding,
    /// which the rule's operations receive.
    /// </summary>
    public sealed class TriggerState
    {
        public bool IsTriggered { get; set; }

        public List<string> ResultData { get; } = new List<string>();
    }
}
