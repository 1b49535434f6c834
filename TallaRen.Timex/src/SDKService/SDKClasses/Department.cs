namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A department.
    /// </summary>
    public class Department : SdkObject
    {
    }
}
