using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace TallaRen.Timex.Common.Database
{
    /// <summary>
    /// Joins the program to the product's SQL Server database.
    /// </summary>
    public sealed class TimexDatabaseInit
    {
        public ConnectionProperties ConnectionProperty { get; set; }

        /// <summary>
        /// Points XPO's data layer at the database of the connection, so the objects of the data model are read and
        /// written there. The XPO stand-in has no SQL engine and refuses it.
        /// </summary>
        public void InitSqlDatabase()
        {
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(this.ConnectionProperty.SqlProperties.ConnectionString, AutoCreateOption.None);
        }
    }
}
