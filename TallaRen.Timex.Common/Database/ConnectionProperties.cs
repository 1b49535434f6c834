namespace TallaRen.Timex.Common.Database
{
    /// <summary>
    /// The connection of the product's database, as the connection controls give it.
    /// </summary>
    public sealed class ConnectionProperties
    {
        public SqlConnectionProperties SqlProperties { get; set; } = new SqlConnectionProperties();
    }
}
