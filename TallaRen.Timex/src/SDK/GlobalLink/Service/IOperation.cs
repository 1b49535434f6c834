using System;
using System.Collections.Generic;

namespace TallaRen.Timex.SDK.GlobalLink.Service
{
    /// <summary>
    /// What a rule does when its trigger fires.
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// Runs the operation at the given time for the rule with the given id; resultsData are
        /// the trigger's results (one string per finding) and activationIdentity names this firing.
        /// </summary>
        void Execute(DateTime timeUTC, string id, IReadOnlyList<string> resultsData, Guid activationIdentity);
    }
}
