/*
 * Creates a SQLite database in a new temporary file, builds the Lenel tables in it, and seeds
 * three event type descriptions. Tests add rows through Execute, which binds each extra argument
 * to @p0, @p1 and so on. Dispose deletes the file.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using TallaRen.Timex.Common.Database;

namespace Timex.Tests.Lenel
{
    /// <summary>
    /// A Lenel database in a SQLite file, with the tables the plugin's data context reads; the tests
    /// put their rows in it. Its connection properties name the file as the server.
    /// </summary>
    internal sealed class LenelDatabase : IDisposable
    {
        public LenelDatabase()
        {
            // The seeded rows pair event type 0, id 0 with a granted description, and type 1, ids
            // 7 and 13, with two denied descriptions. Event rows that the tests insert refer to
            // these pairs.
            Execute(@"CREATE TABLE EVENTS (MACHINE smallint, SERIALNUM int, DEVID smallint, CARDNUM bigint, EMPID int, EVENTTYPE smallint, EVENTID smallint, EVENT_TIME_UTC datetime);
                CREATE TABLE EVENTTYPE (EVTYPEID int, EVID int, EVDESCR nvarchar(255));
                CREATE TABLE MMOBJS (EMPID int, TYPE int, OBJECT int, LNL_BLOB image);
                CREATE TABLE TITLE (ID int, NAME nvarchar(64));
                CREATE TABLE READER (PANELID smallint, READERID smallint, READERDESC nvarchar(64));
                CREATE TABLE ACCESSPANE (PANELID smallint, NAME nvarchar(64), PANELTZ int, DAYLIGHTSAVE smallint);
                CREATE TABLE WORLDTZ (WORLDTZID int, DISPLAYNAME nvarchar(128), GMTOFFSET int, WINDOWS_TZID nvarchar(128));
                CREATE TABLE BADGE (ID bigint, EMPID int, ACTIVATE datetime, DEACTIVATE datetime);
                INSERT INTO EVENTTYPE VALUES (0, 0, 'Access Granted'), (1, 7, 'Access Denied: Invalid Access Level'), (1, 13, 'Access Denied: Invalid Time Zone');");
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the file exists before the
        /// tables are created. SQLite opens a zero-length file as an empty database.
        /// </summary>
        public string File { get; } = Path.GetTempFileName();

        public SqlConnectionProperties Properties => new SqlConnectionProperties(File, "", "", false, "AccessControl");

        public void Execute(string sql, params object[] values)
        {
            // Each call opens and closes its own connection, so calls share only what is in the
            // file.
            using (var connection = new SqliteConnection("Data Source=" + File))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                // Value i is bound to the name @p{i}, so the SQL must use those names in array
                // order. For example, Execute(sql, a, b) binds a to @p0 and b to @p1.
                for (var index = 0; index < values.Length; index++)
                    command.Parameters.AddWithValue("@p" + index, values[index]);
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            System.IO.File.Delete(File);
        }
    }
}
