namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A company.
    /// </summary>
    public class Company : SdkObject
    {
    }
}
