namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A vehicle.
    /// </summary>
    public class Vehicle : SdkObject
    {
    }
}
