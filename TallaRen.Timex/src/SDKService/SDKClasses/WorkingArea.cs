namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// A working area.
    /// </summary>
    public class WorkingArea : SdkObject
    {
    }
}
