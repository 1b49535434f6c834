namespace TallaRen.Timex.SDKService.SDKClasses
{
    /// <summary>
    /// An employee's finger-vein template, by finger index.
    /// </summary>
    public class VeinTemplate
    {
        public string EmployeeId { get; set; }
        public string Template { get; set; }
        public int Index { get; set; }
    }
}
