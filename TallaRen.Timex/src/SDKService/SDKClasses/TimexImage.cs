namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A stored image.
    /// </summary>
    public class TimexImage : SdkObject
    {
    }
}
