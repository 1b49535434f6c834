namespace TallaRen.Timex.GlobalLinksPlugin.Common
{
    /// <summary>
    /// The tabs of a rule's filter settings (kept as JSON in the rule's settings): adjustment types, and since the
    /// database's version 27 absence and event adjustments on their own tabs.
    /// </summary>
    public sealed class FilterSettings
    {
        public bool TabTipiKorrektirovki { get; set; }

        public bool TabAbsenceAdjustment { get; set; }

        public bool TabEventAdjustments { get; set; }
    }
}
