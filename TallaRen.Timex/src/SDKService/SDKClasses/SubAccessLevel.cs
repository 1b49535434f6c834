namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// One entry of an access level: at which system object, how a person identifies there and in
    /// which time zone.
    /// </summary>
    public class SubAccessLevel : SdkObject
    {
        public TimexSystem SystemObject { get; set; }
        public EIdentificationMode IdentificationMode { get; set; }
        public LogicalTimeZone TimeZone { get; set; }
    }
}
