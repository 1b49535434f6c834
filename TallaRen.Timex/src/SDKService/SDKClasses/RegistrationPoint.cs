namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A registration point, and the external system it came from.
    /// </summary>
    public class RegistrationPoint : SdkObject
    {
        public string Name { get; set; }
        public string ExternalSystemID { get; set; }
    }
}
