using System.Data.SqlClient;
using Newtonsoft.Json;

namespace TallaRen.Timex.Common.Database
{
    /// <summary>
    /// Where a SQL Server database is and how to log on to it: the server, the database (catalog),
    /// and SQL Server authentication with a user and password, or Windows authentication.
    /// </summary>
    public sealed class SqlConnectionProperties
    {
        public SqlConnectionProperties()
        {
        }

        public SqlConnectionProperties(string server, string userId, string password, bool authSql, string catalog)
        {
            this.DataSource = server;
            this.UserId = userId;
            this.Password = password;
            this.AuthSQL = authSql;
            this.Catalog = catalog;
        }

        public string DataSource { get; set; }

        public string Catalog { get; set; }

        /// <summary>
        /// SQL Server authentication (UserId, Password); otherwise Windows authentication.
        /// </summary>
        public bool AuthSQL { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        [JsonIgnore]
        public string ConnectionString
        {
            get
            {
                var builder = new SqlConnectionStringBuilder { DataSource = this.DataSource ?? string.Empty, InitialCatalog = this.Catalog ?? string.Empty };
                if (this.AuthSQL)
                {
                    builder.UserID = this.UserId ?? string.Empty;
                    builder.Password = this.Password ?? string.Empty;
                }
                else
                {
                    builder.IntegratedSecurity = true;
                }

                return builder.ConnectionString;
            }
        }
    }
}
