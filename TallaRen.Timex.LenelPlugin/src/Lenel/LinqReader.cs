/*
 * Reads access-control data from a SQL Server database. It uses two paths: LINQ to SQL queries
 * through a data context, and hand-built SQL run over raw connections. Public methods open their
 * own context or connection per call and materialize results with ToList before disposing it,
 * because the lazy sequences would otherwise read from a closed source. Raw SQL goes through
 * ExecuteQuery or the iterator GetEnumerable, and GetItems splits id filters into batches so each
 * IN list stays bounded. The company arguments given to the constructor decide whether companies
 * come from a column of UDFEMP or from a separate table, and SetCoolImportSettings prepares the
 * database for change tracking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using Gurock.SmartInspect;
using MoreLinq;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    internal sealed partial class LinqReader
    {
        /// <summary>
        /// Name of the UDFEMP column holding an employee's company. When the company is remote, the
        /// same name is also used as the company table's name, both in GetCompanies and in the join
        /// built by GetEmployees.
        /// </summary>
        private readonly string companyFieldName;
        /// <summary>
        /// Column read as the company name from the remote company table; null or empty makes
        /// companies local.
        /// </summary>
        private readonly string companyRemoteFieldName;
        private readonly string connectionString;
        /// <summary>
        /// Read by GetEmployees to choose which columns and joins go into its query, so it must be
        /// supplied before that method is used.
        /// </summary>
        private readonly ImportSettings importSettings;
        /// <summary>
        /// True when companies are plain values in UDFEMP; company ids are then hash codes of the
        /// stored value instead of integer keys.
        /// </summary>
        private readonly bool isCompanyLocal;

        public LinqReader(string connectionString, string companyFieldName = null, string companyRemoteFieldName = null,
            ImportSettings settings = null)
        {
            importSettings = settings;
            this.connectionString = connectionString;
            this.companyFieldName = companyFieldName;
            this.companyRemoteFieldName = companyRemoteFieldName;
            // For example, passing only companyFieldName leaves companyRemoteFieldName null, so
            // the reader treats companies as local.
            isCompanyLocal = string.IsNullOrEmpty(companyRemoteFieldName);
        }

        /// <summary>
        /// Opens and closes a connection without running a query, so any connection or login error
        /// surfaces as an exception to the caller.
        /// </summary>
        public void CheckConnection()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                connection.Close();
            }
        }

        /// <summary>
        /// Sends one query per batch of 10 ids. The ids are compared with EMPID turned to a string,
        /// so the column is converted in SQL rather than the ids being parsed. An empty input
        /// yields an empty list without any query, and a null blob gives a null Photo. ToList runs
        /// every batch before the context is disposed.
        /// </summary>
        public IEnumerable<PhotoL> GetPhotos(IEnumerable<string> photoIds)
        {
            using (var dataClasses1DataContext = CreateDataContext())
            return photoIds
                .Batch(10)
                .SelectMany(batch =>
                    (from mmobj in dataClasses1DataContext.MMOBJs
                        where batch.Contains(mmobj.EMPID.ToString()) && mmobj.TYPE == 0 && mmobj.OBJECT == 1 
                        select new PhotoL()
                        {
                            ID = mmobj.EMPID,
                            Photo = mmobj.LNL_BLOB != null ? mmobj.LNL_BLOB.ToArray() : null
                        })).ToList();
        }


        /// <summary>
        /// Pairs a raw EVENT row with the description text that CreateEvents copies into
        /// EventL.DESCRIPTION.
        /// </summary>
        private sealed class EventInfo
        {
            public EVENT Event { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// CreateEvents calls ToList on the sequence, so all rows are read while the context is
        /// still open.
        /// </summary>
        public List<EventL> GetEvents(int topCount, DateTime time, IEnumerable<string> pointsIntegrationId)
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return CreateEvents(GetEvents(dataClasses1DataContext, topCount, time,
                    pointsIntegrationId));
        }

        /// <summary>
        /// Turns event rows into EventL sorted by ascending time. Null CARDNUM and DEVID become 0,
        /// and a null time becomes DateTime.MinValue. The stored ticks are relabelled as UTC
        /// without any conversion. TIMEZONE and MACHINE both take MACHINE. TYPE joins type and id,
        /// so EVENTTYPE 1 with EVENTID 21 gives "1_21", the same key form as EventTypeIdents.
        /// </summary>
        private static List<EventL> CreateEvents(IEnumerable<EventInfo> eventInfos)
            =>
                (from eventL in eventInfos.ToList()
                 select new EventL
                 {
                     CARDNUM = eventL.Event.CARDNUM.GetValueOrDefault(0),
                     DEVID = eventL.Event.DEVID.GetValueOrDefault(0),
                     EMPID = Convert.ToInt32(eventL.Event.EMPID),
                     EVENT_TIME_UTC = new DateTime(eventL.Event.EVENT_TIME_UTC.GetValueOrDefault().Ticks, DateTimeKind.Utc),
                     TIMEZONE = eventL.Event.MACHINE,
                     MACHINE = eventL.Event.MACHINE,
                     SERIALNUM = eventL.Event.SERIALNUM,
                     DESCRIPTION = eventL.Description,
                     TYPE = eventL.Event.EVENTTYPE + "_" + eventL.Event.EVENTID
                 } into item
                 orderby item.EVENT_TIME_UTC
                 select item).ToList();

        /// <summary>
        /// Loads only the events named by eventIds and shapes them through CreateEvents, the same
        /// path as the time-based overload.
        /// </summary>
        public IEnumerable<EventL> GetEvents(IEnumerable<string> eventIds)
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return CreateEvents(GetEvents(dataClasses1DataContext, eventIds));
        }

        /// <summary>
        /// Counts qualifying events without loading them; the count is computed by SQL Server.
        /// </summary>
        public int GetEventsCount(DateTime time)
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return GetTotalEventsCount(dataClasses1DataContext, time);
        }

        /// <summary>
        /// First keeps the event types whose "EVTYPEID_EVID" key appears in EventTypeIdents. It
        /// then joins events to them on type and id, both cast to short? so the two anonymous keys
        /// have the same shape. Events with EMPID 0 or a time earlier than fromTime are left out; a
        /// time equal to fromTime is counted.
        /// </summary>
        private static int GetTotalEventsCount(DataClasses1DataContext dataContext, DateTime fromTime)
        {
            var eventTypes = dataContext.EVENTTYPEs.Where(eventTypeE =>
                EventTypeIdents.Select(item => item.Key).Contains(eventTypeE.EVTYPEID + "_" + eventTypeE.EVID));
            return (from ev in dataContext.EVENTs
                join evType in eventTypes on new { EventType = ev.EVENTTYPE, EventId = ev.EVENTID } 
                equals new { EventType = (short?)Convert.ToInt16(evType.EVTYPEID), EventId = (short?)Convert.ToInt16(evType.EVID) }
                where ev.EMPID != 0 && ev.EVENT_TIME_UTC >= fromTime
                orderby ev.EVENT_TIME_UTC
                select ev).Count();
        }

        /// <summary>
        /// Returns badges active right now. Local DateTime.Now is compared against ACTIVATE and
        /// DEACTIVATE, and both bounds are inclusive.
        /// </summary>
        public IEnumerable<BadgeL> GetCards()
        {
            var currentTime = DateTime.Now;
            using (var dataClasses1DataContext = CreateDataContext())
                return (from badge in dataClasses1DataContext.BADGEs
                    where badge.ACTIVATE <= currentTime && badge.DEACTIVATE >= currentTime
                    select new BadgeL
                    {
                        EmpId = badge.EMPID,
                        CardNum = badge.ID,
                        CardActivatedFrom = badge.ACTIVATE,
                        CardDeactivatedFrom = badge.DEACTIVATE
                    }).ToList();
        }

        /// <summary>
        /// CommandTimeout 0 lets commands run without a time limit, so long scans over large tables
        /// are not cut off.
        /// </summary>
        private DataClasses1DataContext CreateDataContext() => new DataClasses1DataContext(connectionString)
        {
            CommandTimeout = 0
        };

        private SqlConnection CreateSqlConnection() => new SqlConnection(connectionString);

        /// <summary>
        /// Builds a plain-text command on the given connection; the caller opens the connection and
        /// disposes the command.
        /// </summary>
        private static IDbCommand CreateCommand(IDbConnection connection, string query)
        {
            var command = connection.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        /// <summary>
        /// Doubles closing brackets so the name can sit inside [ ]; for example "a]b" becomes
        /// "a]]b", and null becomes an empty name.
        /// </summary>
        private static string EscapeIdentifier(string name) => (name ?? string.Empty).Replace("]", "]]");

        /// <summary>
        /// Doubles single quotes for a string literal; for example "O'Neil" becomes "O''Neil", and
        /// null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value) => (value ?? string.Empty).Replace("'", "''");

        /// <summary>
        /// Quotes and joins values for an IN clause, so ["1","2"] gives "'1','2'". An empty input
        /// gives an empty string, which is why callers check for an empty batch first.
        /// </summary>
        private static string ToSqlValueList(IEnumerable<string> values)
            => string.Join(",", values.Select(value => "'" + EscapeLiteral(value) + "'"));

        /// <summary>
        /// Opens the connection itself, so the connection must be closed on entry. The reader stays
        /// open only while readAction runs. If an exception is thrown, the connection is left open
        /// until the caller's using block disposes it.
        /// </summary>
        private static void ExecuteQuery(IDbConnection connection, string query, Action<IDataReader> readAction, CommandBehavior? behavior = null)
        {
            connection.Open();
            using (var dbCommand = CreateCommand(connection, query))
            {
                // An optional behavior such as KeyInfo changes what the reader exposes;
                // GetStructure needs this to get key columns.
                using (var reader = (behavior != null) ? dbCommand.ExecuteReader(behavior.Value) : dbCommand.ExecuteReader())
                {
                    readAction(reader);
                    reader.Close();
                }
            }
            connection.Close();
        }

        /// <summary>
        /// An iterator, so nothing runs until it is enumerated. The connection is opened on the
        /// first MoveNext and closed after the last row. Callers must therefore enumerate before
        /// disposing the connection. When batches run through SelectMany, one batch finishes and
        /// closes the connection before the next opens it again.
        /// </summary>
        private static IEnumerable<T> GetEnumerable<T>(IDbConnection connection, Func<IDataReader, T> creator, string query)
        {
            connection.Open();
            using (var dbCommand = CreateCommand(connection, query))
            {
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return creator(reader);
                    }
                    reader.Close();
                }
            }
            connection.Close();
        }

        /// <summary>
        /// Runs one script that puts the database in single-user mode, rolling back other sessions,
        /// and reassigns ownership to the login that already owns it. It then sets a new broker,
        /// enables change tracking with one-day retention on the database and on the listed tables,
        /// and returns to multi-user mode. Most steps sit in TRY/CATCH blocks with empty handlers,
        /// so a failing step is skipped and the rest still run.
        /// </summary>
        public void SetCoolImportSettings()
        {
            using (var connection = CreateSqlConnection())
            {
                connection.Open();
                using (var dbCommand = CreateCommand(connection,
                    string.Format(@"
begin try
ALTER DATABASE {0}
SET SINGLE_USER
WITH ROLLBACK IMMEDIATE;
end try
begin catch
end catch

declare @p as varchar(500)
set @p = (select top(1) suser_sname(owner_sid) from sys.databases where name = '{1}')
EXEC('ALTER AUTHORIZATION ON DATABASE::[{2}] TO ['+@p+']')

begin try
ALTER DATABASE {3}
SET NEW_BROKER
end try
begin catch
end catch

begin try
ALTER DATABASE {4}
SET CHANGE_TRACKING = ON
(CHANGE_RETENTION = 1 DAYS, AUTO_CLEANUP = ON)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[EMP]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[UDFEMP]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[BADGE]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[DEPT]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[DIVISION]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[TITLE]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

{5}


begin try
ALTER TABLE [dbo].[READER]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[ACCESSPANE]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[WORLDTZ]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[MMOBJS]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER TABLE [dbo].[EVENTS]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch

begin try
ALTER DATABASE {6}
SET MULTI_USER
end try
begin catch
end catch",
                        connection.Database, connection.Database, connection.Database, connection.Database, connection.Database,
                        isCompanyLocal?string.Empty:string.Format(@"
begin try
ALTER TABLE [dbo].[{0}]
ENABLE CHANGE_TRACKING
WITH (TRACK_COLUMNS_UPDATED = OFF)
end try
begin catch
end catch", companyFieldName), connection.Database)))
                {
                    // The whole script goes to the server as a single batch in one command.
                    dbCommand.ExecuteNonQuery();
                }

                connection.Close();
            }
        }

        public IEnumerable<DataTableField> GetStructure(string tableName)
        {
            using (var connection = CreateSqlConnection())
            {
                return GetStructure(connection, tableName);
            }
        }

        /// <summary>
        /// Runs SELECT * only to obtain the schema table; no data rows are read. Each schema row
        /// becomes a field holding its column name, CLR type and key flag. A null schema gives an
        /// empty list.
        /// </summary>
        private static IEnumerable<DataTableField> GetStructure(IDbConnection connection, string tableName)
        {
            DataTable tableSchema = null;
            // KeyInfo is what fills the IsKey column of the schema table; without it the cast to
            // bool on that column would not have key data to read.
            ExecuteQuery(connection, string.Format("SELECT * FROM [{0}]", EscapeIdentifier(tableName)), reader => tableSchema = reader.GetSchemaTable(), CommandBehavior.KeyInfo);

            if (tableSchema != null)
                return Enumerable.Range(0, tableSchema.Rows.Count)
                    .Select(index => new DataTableField((string)tableSchema.Rows[index]["ColumnName"],
                        (Type)tableSchema.Rows[index]["DataType"], (bool)tableSchema.Rows[index]["IsKey"])).ToList();

            return new List<DataTableField>();
        }

        public bool IsTableExist(string tableName)
        {
            using (var connection = CreateSqlConnection())
            {
                return IsTableExist(connection, tableName);
            }
        }

        /// <summary>
        /// Returns true if the current database has at least one table with that name in any
        /// schema; reader.Read reports whether a row came back.
        /// </summary>
        private static bool IsTableExist(IDbConnection connection, string tableName)
        {
            bool result = false;
            ExecuteQuery(connection, string.Format("SELECT TABLE_NAME FROM [{0}].INFORMATION_SCHEMA.Tables WHERE TABLE_NAME = '{1}'", EscapeIdentifier(connection.Database), EscapeLiteral(tableName)), reader => result = reader.Read());
            return result;
        }

        /// <summary>
        /// Null ids mean no filter and produce a single unfiltered call. An empty list returns
        /// nothing without touching the database. Otherwise the ids are split into batches; for
        /// example, 450 ids give queries of 200, 200 and 50. The result is lazy, so callers call
        /// ToList while the connection is alive.
        /// </summary>
        private static IEnumerable<T> GetItems<T>(IDbConnection connection, Func<IDbConnection, List<string>, IEnumerable<T>> getFromDatabase, List<string> ids, int batchSize = 200)
        {
            if (ids != null && ids.IsEmpty())
                return Enumerable.Empty<T>();

            var result = ids?.Batch(batchSize).SelectMany(batch => getFromDatabase(connection, batch.ToList()));
            if (result == null)
                result = getFromDatabase(connection, null);
            return result;
        }

        /// <summary>
        /// COUNT(*) comes back as an int, so the cast holds for tables under int range.
        /// </summary>
        private int GetRowsCount(string tableName)
        {
            using (var connection = CreateSqlConnection())
            {
                connection.Open();
                using (var dbCommand = CreateCommand(connection, string.Format("SELECT COUNT(*) FROM [{0}]", EscapeIdentifier(tableName))))
                    return (int)dbCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// In local mode this counts every UDFEMP row; otherwise it counts the rows of the company
        /// table.
        /// </summary>
        public int GetCompaniesCount() => GetRowsCount(isCompanyLocal? "UDFEMP": companyFieldName);

        /// <summary>
        /// Local mode reads names from UDFEMP's company column; remote mode reads
        /// companyRemoteFieldName from the table named companyFieldName.
        /// </summary>
        public IEnumerable<CompanyL> GetCompanies(List<string> compIds = null)
        {
            using (var connection = CreateSqlConnection())
            {
                return
                    GetItems(connection, (conn, ids) => GetCompanies(conn, isCompanyLocal ? "UDFEMP" : companyFieldName, isCompanyLocal ? companyFieldName : companyRemoteFieldName, ids),
                        compIds)
                        .ToList();
            }
        }

        /// <summary>
        /// In local mode the company id is the hash code of the name value, matching how
        /// GetDepartments and GetEmployees compute it. In remote mode the first column is taken as
        /// the integer id. A batch of ["3","7"] adds "and ID in ('3','7')".
        /// </summary>
        private IEnumerable<CompanyL> GetCompanies(IDbConnection connection, string tableName, string fieldName, List<string> batch)
                => GetEnumerable(connection, reader => new CompanyL
                {
                    ID = isCompanyLocal ? reader[fieldName].GetHashCode() : reader.GetInt32(0),
                    Name = (string)reader[fieldName]
                }, string.Format("Select distinct * From [{0}] Where {1} is not null and {2} <> '' {3}", EscapeIdentifier(tableName), fieldName, fieldName,
                    batch == null || batch.IsEmpty() ? string.Empty : string.Format("and ID in ({0})", ToSqlValueList(batch))));

        /// <summary>
        /// Chooses which table's ID column a batch filter in GetDepartments is applied to, via
        /// GetTableName.
        /// </summary>
        internal enum DepartmentKind
        {
            Division,
            Department,
            DepartmentsForEmps
        }

        internal int GetDepartmentsCount() => GetRowsCount("DEPT");

        public IEnumerable<DeptL> GetDepartments(DepartmentKind departmentKind, List<string> divIds = null)
        {
            using (var connection = CreateSqlConnection())
            {
                return GetItems(connection, (conn, ids) => GetDepartments(conn, ids, departmentKind), divIds).ToList();
            }
        }

        /// <summary>
        /// Lists distinct department, division and company combinations used by at least one
        /// employee; the inner joins through UDFEMP drop pairs no employee uses. Rows where both
        /// the department and the division id are 0 are excluded. In local mode the company is
        /// hashed in the same way as in GetCompanies.
        /// </summary>
        private IEnumerable<DeptL> GetDepartments(IDbConnection connection, List<string> batch, DepartmentKind departmentKind)
                => GetEnumerable(connection, reader => new DeptL
                {
                    DeptID = (int)reader["DeptID"],
                    DeptName = reader["DeptName"] as string,
                    DivID = (int)reader["DivID"],
                    DivName = reader["DivName"] as string,
                    Company = isCompanyLocal? reader["Company"].GetHashCode(): (int)reader["Company"]
                }, string.Format(@"Select distinct Dept.ID as DeptID, DEPT.NAME as DeptName, DIVISION.ID as DivID, DIVISION.Name as DivName, UDFEMP.{0} as Company
                                    From [DIVISION] Join [UDFEMP] Join [DEPT] 
                                    on UDFEMP.DEPT = DEPT.ID on UDFEMP.DIVISION = DIVISION.ID
                                    Where (DEPT.ID != 0 or DIVISION.ID !=0) {1}",
                    companyFieldName, batch == null || batch.IsEmpty()
                        ? string.Empty
                        : string.Format("and {0}.ID in({1})", GetTableName(departmentKind), ToSqlValueList(batch))));

        /// <summary>
        /// DepartmentsForEmps maps to UDFEMP, so its filter ids are employee ids. Any other value
        /// throws.
        /// </summary>
        private static string GetTableName(DepartmentKind departmentKind)
        {
            switch (departmentKind)
            {
                case DepartmentKind.Division:
                    return "DIVISION";
                case DepartmentKind.Department:
                    return "DEPT";
                case DepartmentKind.DepartmentsForEmps:
                    return "UDFEMP";
                default:
                    throw new Exception("Unknown DepartmentKind");
            }
        }

        public int GetEmployessCount() => GetRowsCount("EMP");

        /// <summary>
        /// Null empIds gives one page of the paged query, an empty list gives no rows, and a list
        /// of ids fetches exactly those employees in batches.
        /// </summary>
        public List<EmpL> GetEmployees(int topCount, int empId, List<string> empIds = null)
        {
            using (var connection = CreateSqlConnection())
            {
                return GetItems(connection, (conn, ids) => GetEmployees(conn, topCount, empId, ids), empIds).ToList();
            }
        }

        /// <summary>
        /// Without ids the query takes TOP topCount employees with ID greater than empId, ordered
        /// by ID. Passing the last returned ID fetches the next page; for example, topCount 100 and
        /// empId 0 return the first 100. With ids the TOP clause is dropped and the filter becomes
        /// an IN list.
        /// </summary>
        private IEnumerable<EmpL> GetEmployees(IDbConnection connection, int topCount, int empId, List<string> empIds)
        {
            var addBatchIds = empIds != null && !empIds.IsEmpty();

            // Optional columns exist only when their setting is on. Each guard tests the setting
            // first, so the || skips GetOrdinal for a column missing from the select list. Text
            // fields are trimmed and null text becomes empty. IsVisitor is true when the left join
            // to VISITOR_UDF found a row.
            return GetEnumerable(connection, 
                reader => new EmpL
                {
                    DivID = (!importSettings.ImportDepartments || reader.IsDBNull(reader.GetOrdinal("DivID"))) ? 0 : (int)reader["DivID"],
                    DeptID = (!importSettings.ImportDepartments || reader.IsDBNull(reader.GetOrdinal("DeptID"))) ? 0 : (int)reader["DeptID"],
                    FirstName = (reader.IsDBNull(reader.GetOrdinal("FirstName")) ? string.Empty : ((string)reader["FirstName"]).Trim()),
                    ID = (int)reader["EmpID"],
                    LastName = (reader.IsDBNull(reader.GetOrdinal("LastName")) ? string.Empty : ((string)reader["LastName"]).Trim()),
                    MidName = (reader.IsDBNull(reader.GetOrdinal("MidName")) ? string.Empty : ((string)reader["MidName"]).Trim()),
                    TableNumber = (reader.IsDBNull(reader.GetOrdinal("TableNumber")) ? string.Empty : ((string)reader["TableNumber"]).Trim()),
                    TitleID = (!importSettings.ImportPosts || reader.IsDBNull(reader.GetOrdinal("TitleID"))) ? 0 : (int)reader["TitleID"],
                    LocationID = (!importSettings.ImportCompanies || reader.IsDBNull(reader.GetOrdinal("Company"))) ? 0 : isCompanyLocal ? reader["Company"].GetHashCode() : (int)reader["Company"],
                    DenRojdeniya = (!reader.IsDBNull(reader.GetOrdinal("Birthday"))) ? (DateTime?)reader["Birthday"] : null,
                    IsVisitor = !reader.IsDBNull(reader.GetOrdinal("VisitorID"))
                },
                string.Format(@"Select {0} EMP.ID as EmpID, VISITOR_UDF.ID as VisitorID, EMP.FIRSTNAME as FirstName, EMP.LASTNAME as LastName, EMP.MIDNAME as MidName, EMP.SSNO as TableNumber, UDFEMP.BDATE as Birthday
                    {1}
                    {2}
                    {3}
                                From [EMP] Left Join [UDFEMP] on EMP.ID = UDFEMP.ID Left Join [VISITOR_UDF] on EMP.ID = VISITOR_UDF.ID
                                {4}
                                {5}
                                {6}
                                Where {7}",
                            addBatchIds ? string.Empty : string.Format("Top {0}", topCount),
                            importSettings.ImportPosts ? ", TITLE.ID as TitleID" : string.Empty,
                            importSettings.ImportDepartments ? ", Dept.ID as DeptID, DIVISION.ID as DivID" : string.Empty,
                            importSettings.ImportCompanies ? string.Format(", UDFEMP.{0} as Company", companyFieldName): string.Empty,
                            importSettings.ImportDepartments
                                ? "Left Join [DEPT] on UDFEMP.DEPT = DEPT.ID Left Join [DIVISION] on UDFEMP.DIVISION = DIVISION.ID"
                                : string.Empty,
                            importSettings.ImportPosts ? "Left Join [TITLE] on UDFEMP.TITLE = TITLE.ID" : string.Empty,
                            importSettings.ImportCompanies && !isCompanyLocal
                                ? string.Format("Left Join [{0}] on UDFEMP.{0} = {0}.ID", companyFieldName)
                                : string.Empty,
                            addBatchIds
                                ? string.Format("[EMP].ID in ({0})", ToSqlValueList(empIds))
                                : string.Format("[EMP].ID > {0} Order by [EMP].ID", empId)));
        }

        /// <summary>
        /// Counts with the same query that GetTitles uses, so both apply the same name filter; the
        /// count is done by SQL.
        /// </summary>
        public int GetTitlesCount()
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return TitleLs(dataClasses1DataContext).Count();
        }

        /// <summary>
        /// An id filter compares the string form of each title ID with postIds; null or empty
        /// postIds returns every named title.
        /// </summary>
        public IEnumerable<TitleL> GetTitles(List<string> postIds = null)
        {
            using (var dataClasses1DataContext = CreateDataContext())
            {
                var titles = TitleLs(dataClasses1DataContext);
                if (postIds == null || postIds.IsEmpty())
                    return titles.ToList();
                return titles.Where(item => postIds.Contains(item.ID.ToString())).ToList();
            }
        }

        /// <summary>
        /// Skips titles whose name is null or empty, so counts and lists only cover named titles.
        /// </summary>
        private static IQueryable<TitleL> TitleLs(DataClasses1DataContext dataClasses1DataContext) => 
            from title in dataClasses1DataContext.TITLEs where title.NAME != null && title.NAME != string.Empty
                               select new TitleL
                               {
                                   ID = title.ID,
                                   Name = title.NAME
                               };

        public int GetDoorsCount()
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return GetDoors(dataClasses1DataContext).Count();
        }

        /// <summary>
        /// Door ids have the form "PanelID_ReaderID"; for example, panel 2 with reader 5 matches
        /// "2_5".
        /// </summary>
        public IEnumerable<DoorL> GetDoors(List<string> regPointIds = null)
        {
            using (var dataClasses1DataContext = CreateDataContext())
            {
                var readerRs = GetDoors(dataClasses1DataContext);
                if (regPointIds == null || regPointIds.IsEmpty())
                    return readerRs.ToList();
                return readerRs.Where(item => regPointIds.Contains(item.PanelID + "_" + item.ReaderID)).ToList();
            }
        }

        /// <summary>
        /// Skips readers with no description, so every returned door has a non-empty Name.
        /// </summary>
        private static IQueryable<DoorL> GetDoors(DataClasses1DataContext dataClasses1DataContext) => 
            from readerR in dataClasses1DataContext.READERs where readerR.READERDESC != null && readerR.READERDESC != string.Empty
                               select new DoorL
                               {
                                   PanelID = readerR.PANELID,
                                   ReaderID = readerR.READERID,
                                   Name = readerR.READERDESC
                               };

        public int GetTimeZonesCount()
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return TimeZones(dataClasses1DataContext).Count();
        }

        /// <summary>
        /// ToDictionary throws if two rows share a PANELID, so this assumes one time-zone entry per
        /// panel.
        /// </summary>
        public Dictionary<short, TimeZoneInfo> GetTimeZones()
        {
            using (var dataClasses1DataContext = CreateDataContext())
                return TimeZones(dataClasses1DataContext).ToDictionary(row => row.PANELID, row => row.Info);
        }

        /// <summary>
        /// Keys have the form "EVTYPEID_EVID", the same form as EventL.TYPE. GetTotalEventsCount
        /// uses only the keys to choose which event types are counted.
        /// </summary>
        public static readonly Dictionary<string, EventTypeGroup> EventTypeIdents = new Dictionary
            <string, EventTypeGroup>
        {
            {"0_0", EventTypeGroup.AccessGranted},
            {"0_5", EventTypeGroup.AccessGrandedIntrusion},
            {"0_20", EventTypeGroup.AccessGrandedPendingEntry},
            {"0_21", EventTypeGroup.AccessGrandedEntryMade},
            {"0_2", EventTypeGroup.AccessGrandedNoEntryMade},
            {"1_7", EventTypeGroup.AccessDeniedInvalidAccessLevel},
            {"1_8", EventTypeGroup.AccessDeniedInactiveBadge},
            {"1_13", EventTypeGroup.AccessDeniedInvalidTimeZone},
            {"1_21", EventTypeGroup.AccessDeniedPassback},
            {"1_25", EventTypeGroup.AccessDenied}
        };

        /// <summary>
        /// Groups named by EventTypeIdents; the spellings are kept as they stand because callers
        /// match on these members.
        /// </summary>
        public enum EventTypeGroup
        {
            AccessGranted,
            AccessGrandedIntrusion,
            AccessGrandedPendingEntry,
            AccessGrandedEntryMade,
            AccessGrandedNoEntryMade,
            AccessDeniedInvalidAccessLevel,
            AccessDeniedInactiveBadge,
            AccessDeniedInvalidTimeZone,
            AccessDeniedPassback,
            AccessDenied
        }
    }
}
