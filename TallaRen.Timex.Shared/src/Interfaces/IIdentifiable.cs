namespace TallaRen.Timex.Shared.Interfaces
{
    /// <summary>
    /// A record with a GUID string ID of its own, apart from the Oid of the database.
    /// </summary>
    public interface IIdentifiable
    {
        string ID { get; }
    }
}
