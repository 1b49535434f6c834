namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An additional reader and the device it is slave to.
    /// </summary>
    public class AdditionalReader : SdkObject
    {
        public string Comment { get; set; }
        public string Name { get; set; }
        public SourceType SourceType { get; set; }
        public Device Slave { get; set; }
    }
}
