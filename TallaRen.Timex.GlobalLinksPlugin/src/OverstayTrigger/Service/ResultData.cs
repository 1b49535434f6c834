/*
 * Describes one overstay result: the employee, the area and the total time spent there. The UI
 * provider reads these properties by reflection to build its placeholder list.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service
{
    using System;
    using TallaRen.Timex.SDK.Attributes;
    using TallaRen.Timex.GlobalLinksPlugin.OverstayTrigger.Service.Results;
    using TallaRen.Timex.Shared.XPO;

    internal sealed class ResultData
    {
        public ResultData(
            Employee employee,
            Area area,
            TimeSpan overstayTime)
        {
            this.Employee = employee;
            this.Area = area;
            this.TotalTimeSpent = overstayTime;
        }

        public Employee Employee { get; set; }

        /// <summary>
        /// Gives the Area property a display name that the UI provider uses as the resource key for
        /// its description, in place of the property name.
        /// </summary>
        [System.ComponentModel.DXDisplayName(typeof(EmployerXPO), "Timex", "Oblast")]
        public Area Area { get; set; }

        public TimeSpan TotalTimeSpent { get; set; }
    }
}
