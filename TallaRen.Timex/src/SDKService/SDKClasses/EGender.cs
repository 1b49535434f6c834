namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee's gender as the SDK service hands it out; the values are those of the data model's Gender.
    /// </summary>
    public enum EGender
    {
        None = 0,
        Male = 1,
        Female = 2
    }
}
