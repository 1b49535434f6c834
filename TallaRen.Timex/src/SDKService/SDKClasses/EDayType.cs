namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// The day an interval of a logical time zone is for: a day of the week (numbered as DayOfWeek) or a holiday.
    /// </summary>
    public enum EDayType
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Holiday
    }
}
