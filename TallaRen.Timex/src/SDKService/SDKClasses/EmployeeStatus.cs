namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee's status: card expired or expiring, fired, the adjustment in force.
    /// </summary>
    public class EmployeeStatus : SdkObject
    {
        public bool IsCardExpired { get; set; }
        public bool IsCardExpiring { get; set; }
        public AdjustmentType AdjustmentType { get; set; }
        public bool IsFired { get; set; }
    }
}
