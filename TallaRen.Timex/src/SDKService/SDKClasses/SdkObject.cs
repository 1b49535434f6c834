namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// What every object of the SDK service carries: its encoded key and whether it is deleted.
    /// </summary>
    public class SdkObject
    {
        public string Oid { get; set; }
        public bool IsDeleted { get; set; }
    }
}
