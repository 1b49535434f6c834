namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An element of an external system; ID is the host's id of its record.
    /// </summary>
    public class TimexSystem : Source
    {
        public string ID { get; set; }
    }
}
