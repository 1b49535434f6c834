using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
	/// <summary>
	/// The tables of the Lenel database that the reader queries with LINQ. On SQL Server the queries
	/// run there (LINQ to SQL). A connection string whose Data Source is an existing file opens that
	/// file as a SQLite database with the same tables: LINQ to SQL writes T-SQL only, so there each
	/// table's rows are read and the query runs on them in memory.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="AccessControl")]
	internal sealed partial class DataClasses1DataContext : System.Data.Linq.DataContext
	{
		private static readonly MappingSource mappingSource = new AttributeMappingSource();

		public DataClasses1DataContext(string connection) :
				base(CreateConnection(connection), mappingSource)
		{
		}

		public IQueryable<MMOBJ> MMOBJs => this.Rows<MMOBJ>();

		public IQueryable<EVENT> EVENTs => this.Rows<EVENT>();

		public IQueryable<EVENTTYPE> EVENTTYPEs => this.Rows<EVENTTYPE>();

		public IQueryable<BADGE> BADGEs => this.Rows<BADGE>();

		public IQueryable<TITLE> TITLEs => this.Rows<TITLE>();

		public IQueryable<READER> READERs => this.Rows<READER>();

		public IQueryable<ACCESSPANE> ACCESSPANEs => this.Rows<ACCESSPANE>();

		public IQueryable<WORLDTZ> WORLDTZs => this.Rows<WORLDTZ>();

		private static IDbConnection CreateConnection(string connectionString)
		{
			var dataSource = new SqlConnectionStringBuilder(connectionString).DataSource;
			return File.Exists(dataSource) ? (IDbConnection)new SqliteConnection("Data Source=" + dataSource) : new SqlConnection(connectionString);
		}

		private IQueryable<T> Rows<T>() where T : class
		{
			if (this.Connection is SqlConnection)
				return this.GetTable<T>();

			if (this.Connection.State != ConnectionState.Open)
				this.Connection.Open();
			using (var command = this.Connection.CreateCommand())
			{
				command.CommandText = $"SELECT * FROM [{this.Mapping.GetTable(typeof(T)).TableName.Replace("dbo.", string.Empty)}]";
				using (var reader = command.ExecuteReader())
					return this.Translate<T>(reader).ToList().AsQueryable();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EVENTS")]
	public class EVENT
	{
		[Column(DbType="SmallInt NOT NULL")] public short MACHINE { get; set; }
		[Column(DbType="Int NOT NULL")] public int SERIALNUM { get; set; }
		[Column(DbType="SmallInt")] public short? DEVID { get; set; }
		[Column(DbType="BigInt")] public long? CARDNUM { get; set; }
		[Column(DbType="Int")] public int? EMPID { get; set; }
		[Column(DbType="SmallInt")] public short? EVENTTYPE { get; set; }
		[Column(DbType="SmallInt")] public short? EVENTID { get; set; }
		[Column(DbType="DateTime")] public System.DateTime? EVENT_TIME_UTC { get; set; }
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.EVENTTYPE")]
	public class EVENTTYPE
	{
		[Column(DbType="Int NOT NULL")] public int EVTYPEID { get; set; }
		[Column(DbType="Int NOT NULL")] public int EVID { get; set; }
		[Column(DbType="NVarChar(255)")] public string EVDESCR { get; set; }
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MMOBJS")]
	public class MMOBJ
	{
		[Column(DbType="Int NOT NULL")] public int EMPID { get; set; }
		[Column(DbType="Int NOT NULL")] public int TYPE { get; set; }
		[Column(DbType="Int NOT NULL")] public int OBJECT { get; set; }
		[Column(DbType="Image", CanBeNull=true, UpdateCheck=UpdateCheck.Never)] public Binary LNL_BLOB { get; set; }
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TITLE")]
	public class TITLE
	{
		[Column(DbType="Int NOT NULL")] public int ID { get; set; }
		[Column(DbType="NVarChar(64)")] public string NAME { get; set; }
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.READER")]
	public class READER
	{
		[Column(DbType="SmallInt NOT NULL")] public short PANELID { get; set; }
		[Column(DbType="SmallInt NOT NULL")] public short READERID { get; set; }
		[Column(DbType="NVarChar(64)")] public string READERDESC { get; set; }
	}

	/// <summary>
	/// A panel and the world time zone it keeps its clock in.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ACCESSPANE")]
	public class ACCESSPANE
	{
		[Column(DbType="SmallInt NOT NULL")] public short PANELID { get; set; }
		[Column(DbType="NVarChar(64)")] public string NAME { get; set; }
		[Column(DbType="Int")] public int? PANELTZ { get; set; }
		[Column(DbType="SmallInt")] public short? DAYLIGHTSAVE { get; set; }
	}

	/// <summary>
	/// A world time zone: the Windows zone id, or else the offset from GMT in minutes.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.WORLDTZ")]
	public class WORLDTZ
	{
		[Column(DbType="Int NOT NULL")] public int WORLDTZID { get; set; }
		[Column(DbType="NVarChar(128)")] public string DISPLAYNAME { get; set; }
		[Column(DbType="Int")] public int? GMTOFFSET { get; set; }
		[Column(DbType="NVarChar(128)")] public string WINDOWS_TZID { get; set; }
	}
}
