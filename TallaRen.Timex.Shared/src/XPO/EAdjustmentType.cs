namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// How an adjusted time counts: as working time, truancy or a day off (the members of the
    /// adjustment types' former nested enum, as PrichinaOtsutstviyaXPO.ZaschitivatKakEnum). Stored
    /// by number, so the values are explicit.
    /// </summary>
    public enum EAdjustmentType
    {
        Rabochee = 0,
        Progul = 1,
        Vixodnoy = 2
    }
}
