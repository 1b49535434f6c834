using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SDK.GlobalLink.Service
{
    /// <summary>
    /// The condition of a rule. The service asks it on each check to fill a TriggerState, and
    /// tells it when the rule's operations have run on its results.
    /// </summary>
    public abstract class Trigger : ISettings, IDisposable
    {
        public abstract void SetSettings(string settings);

        public abstract void FillTriggerState(TriggerState triggerState);

        public abstract void AfterOperationExecuted(Guid activationIdentity, IReadOnlyList<string> resultData);

        public abstract void Dispose();
    }
}
