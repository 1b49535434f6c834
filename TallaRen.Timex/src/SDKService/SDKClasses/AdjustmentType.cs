namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A kind of time adjustment.
    /// </summary>
    public class AdjustmentType : SdkObject
    {
    }
}
