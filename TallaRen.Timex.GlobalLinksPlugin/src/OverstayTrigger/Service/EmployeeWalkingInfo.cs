/*
 * Holds the area an employee is in now and the times of the first and last events of that stay
 * there.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service
{
    using System;
    using TallaRen.Timex.SDK.Attributes;
    using TallaRen.Timex.Shared.XPO;

    internal sealed class EmployeeWalkingInfo
    {
        public EmployeeWalkingInfo(OblastXPO lastArea)
        {
            this.LastArea = lastArea;
        }

        /// <summary>
        /// Starts a new stay in which one event marks both the beginning and the latest moment.
        /// </summary>
        public EmployeeWalkingInfo(OblastXPO area, DateTime timeUtc)
        {
            this.LastArea = area;
            this.FirstAreaEvent = this.LastAreaEvent = timeUtc;
        }

        public OblastXPO LastArea { get; private set; }

        public DateTime FirstAreaEvent { get; set; }

        public DateTime LastAreaEvent { get; set; }
    }
}
