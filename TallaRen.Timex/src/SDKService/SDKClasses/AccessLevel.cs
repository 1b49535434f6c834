namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An access level.
    /// </summary>
    public class AccessLevel : SdkObject
    {
        /// <summary>
        /// What the access level allows at each system object (a reader of an external system).
        /// </summary>
        public SubAccessLevel[] SubAccessLevels { get; set; }
    }
}
