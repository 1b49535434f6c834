namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A kind of source (device, reader, ...), as the SDK service hands it out.
    /// </summary>
    public class SourceType : SdkObject
    {
    }
}
