namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee's post.
    /// </summary>
    public class Post : SdkObject
    {
    }
}
