using System.Data.SqlClient;

namespace TallaRen.Timex.Common.Database
{
    /// <summary>
    /// Joins the program to the product's SQL Server database.
    /// </summary>
    public sealed class TimexDatabaseInit
    {
        public ConnectionProperties ConnectionProperty { get; set; }

        /// <summary>
        /// Opens the database of the connection, which throws when it does not answer. The objects of the data
        /// model are then read and written through the XPO stand-in's store, which keeps them in this process.
        /// </summary>
        public void InitSqlDatabase()
        {
            using (var connection = new SqlConnection(this.ConnectionProperty.SqlProperties.ConnectionString))
            {
                connection.Open();
            }
        }
    }
}
