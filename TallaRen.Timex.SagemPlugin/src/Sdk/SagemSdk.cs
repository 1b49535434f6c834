/*
 * Wraps one terminal connection. The constructor connects and creates the database and
 * configuration proxies that the user and setting calls share; the log, schedule and biometric
 * calls each create their own manager or proxy per call. UploadUsers, GetUsersFromTerminal,
 * UploadSettings, GetTerminalButtons and ChangeAdminPassword pass the returned status through
 * Check, so a refused operation surfaces as InvalidOperationException. Private helpers convert
 * between the plugin's data types and the library's records, schedules and parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TallaRen.Timex.SagemPlugin.Sdk.DataTypes;
using Ralsalio.ValsaRen.Maci;

namespace TallaRen.Timex.SagemPlugin.Sdk
{
	/// <summary>
	/// The terminal driver: does each operation over the MACI terminal library, connected over TCP.
	/// Users are records of the terminal's database 0 (id = the employee's pin; name, first name, pin
	/// code, card and expiry date as text fields; up to two fingers), time zones are its access
	/// schedules and settings are keys of its registry.
	/// </summary>
	internal sealed class SagemSdk : ISagemSdk
	{
		#region Public Members

		/// <summary>
		/// Earlier than any entry of a terminal's log.
		/// </summary>
		public static readonly DateTime MinDateTime = new DateTime(2000, 1, 1);

		public SagemSdk(string ip, int port)
		{
			var parameters = new TcpConnectionParameters();
			parameters.SetIpAddress(ip);
			// The port is narrowed to ushort, so a value above 65535 wraps; for example, 65536
			// becomes 0.
			parameters.SetPortNumber((ushort)port);
			this.terminal.Connect(parameters, ApplicationProtocol.APPLICATION_AUTO);
			this.database = this.terminal.CreateDatabaseProxy(DatabaseId);
			this.config = this.terminal.CreateConfigProxy();
		}

		/// <summary>
		/// The library's objects hold no connection of their own between calls.
		/// </summary>
		public void Dispose()
		{
		}

		public void TestConnect()
		{
			// The echo is the ASCII bytes of the method name, and the terminal must return exactly
			// these bytes.
			var echo = Encoding.ASCII.GetBytes(nameof(this.TestConnect));
			if (!this.terminal.Ping(echo).SequenceEqual(echo))
				throw new InvalidOperationException("The terminal answered the ping with other data.");
		}

		public void ClearAll()
		{
			this.database.EraseDatabase();
		}

		public void ClearEvents()
		{
			this.terminal.CreateLogProxy().EraseLog();
		}

		public List<SagemEvent> GetEvents(DateTime timeFrom, DateTime timeTo)
		{
			var criteria = new Criteria();
			criteria.SetFilter(OperationLogFilter.DATE_TIME);
			// Both bounds are sent as text in DateFormat, so any fractions of a second are dropped
			// from the range.
			criteria.SetDateFrom(timeFrom.ToString(DateFormat, CultureInfo.InvariantCulture));
			criteria.SetDateTo(timeTo.ToString(DateFormat, CultureInfo.InvariantCulture));
			var entries = this.terminal.CreateLogProxy().RetrieveLogs(criteria, null).Iterator();
			var events = new List<SagemEvent>();
			while (entries.HasNext())
			{
				// Only the transaction entries of the newer terminal class carry a control's action.
				var entry = entries.Next();
				if (entry.GetLogEntryType() != EntryType.MA5G_ENTRY)
					continue;
				var transaction = (IMa5gTransactionLogEntry)entry;
				// The entry's date is parsed with the same DateFormat; a text that does not match
				// throws FormatException and ends the whole read, returning no events.
				events.Add(new SagemEvent
				{
					Time = DateTime.ParseExact(transaction.GetDate(), DateFormat, CultureInfo.InvariantCulture),
					TAKey = transaction.GetPressedKey().ToString(),
					UserId = transaction.GetUserId(),
					Type = transaction.GetAction()
				});
			}
			return events;
		}

		public void UploadUsers(List<User> users)
		{
			var records = new RecordSet();
			// Builds one record per user, in list order; an empty list still sends an empty record
			// set in a single AddUsers call.
			users.ForEach(user => records.Add(CreateRecord(user)));
			Check(this.database.AddUsers(records));
		}

		public void UploadTimeZones(List<DataTypes.TimeZone> timeZones)
		{
			// Each time zone becomes one access schedule indexed by its Id, and all are stored in
			// one call. The call's result is not passed through Check.
			this.terminal.CreateScheduleManager().StoreAccessSchedule(timeZones.Select(CreateSchedule).ToArray());
		}

		public Fingerprint AcquireFingerTemplate()
		{
			// Waits up to AcquisitionTimeoutSec (30 seconds) for a consolidated enrollment in
			// PK_COMP_V2 format; only the record's first bio data is returned.
			var result = this.terminal.CreateBioManager().Acquire(BioDataFormat.PK_COMP_V2, 0, 1, EnrollmentType.CONSOLIDATED, AcquisitionTimeoutSec);
			if (result.GetStatus() != BiometricStatus.BIO_OK)
				throw new InvalidOperationException($"No finger was acquired: {result.GetStatus()}.");
			return CreateFingerprint(result.GetRecord().GetBioData(0));
		}

		public List<User> GetUsersFromTerminal()
		{
			// RetrieveUsers fills this record set in place; each record is then turned into a User
			// by CreateUser.
			var records = this.database.RetrieveAllPublicFields(0);
			Check(this.database.RetrieveUsers(records));
			var users = new List<User>();
			var iterator = records.Iterator();
			while (iterator.HasNext())
				users.Add(CreateUser(iterator.Next()));
			return users;
		}

		public void UploadSettings(DeviceSettings settings)
		{
			var parameters = new ParameterSet();
			// A null mode adds no parameter; with both modes null, an empty parameter set is still
			// sent and checked.
			if (settings.TAMode.HasValue)
				parameters.Add(CreateParameter(TnaModeKey, settings.TAMode.Value ? "1" : "0"));
			if (settings.TAExtendedMode.HasValue)
				parameters.Add(CreateParameter(TnaExtendedModeKey, settings.TAExtendedMode.Value ? "1" : "0"));
			Check(this.config.SendParameterSet(parameters));
		}

		public void SyncDataTime(DateTime dateTime, TimeZoneInfo info)
		{
			var settings = new DateTimeSettings();
			// ConvertTime turns a UTC dateTime into the terminal zone's wall-clock time; for
			// example, 12:00 UTC in a zone at UTC+2 is written as 14:00:00.
			settings.SetDateTime(TimeZoneInfo.ConvertTime(dateTime, info).ToString(DateFormat, CultureInfo.InvariantCulture));
			this.config.UpdateLocalDateTimeSettings(settings);
		}

		public Dictionary<string, bool> CheckSettingsSupport(string[] settings)
		{
			var parameters = new ParameterSet();
			// Each name is requested with an empty value. Names that come back in the error
			// iterator map to false, and all others map to true. A duplicate name makes
			// ToDictionary throw ArgumentException.
			settings.ToList().ForEach(name => parameters.Add(CreateParameter(name, string.Empty)));
			var errors = this.config.RetrieveParameterSet(parameters).ErrorsIterator();
			var unsupported = new HashSet<string>();
			while (errors.HasNext())
				unsupported.Add(errors.Next().GetIdentifier());
			return settings.ToDictionary(name => name, name => !unsupported.Contains(name));
		}

		public List<Tuple<int, string>> GetTerminalButtons()
		{
			var parameters = new ParameterSet();
			Check(this.config.RetrieveAllRegistryKeys(parameters));
			var buttons = new List<Tuple<int, string>>();
			var iterator = parameters.Iterator();
			while (iterator.HasNext())
			{
				// A key with a label is a T&A key of the terminal.
				var parameter = iterator.Next();
				// For example, key "time_and_attendance.key_label_3" with value "In" becomes (3,
				// "In"); a suffix that is not an integer makes int.Parse throw.
				if (parameter.GetKey().StartsWith(KeyLabelPrefix) && !string.IsNullOrEmpty(parameter.GetValue()))
					buttons.Add(Tuple.Create(int.Parse(parameter.GetKey().Substring(KeyLabelPrefix.Length)), parameter.GetValue()));
			}
			return buttons.OrderBy(button => button.Item1).ToList();
		}

		public void ChangeAdminPassword(string newPassword)
		{
			var parameters = new ParameterSet();
			// A null password is sent as an empty string.
			parameters.Add(CreateParameter(AdminPasswordKey, newPassword ?? string.Empty));
			Check(this.config.SendParameterSet(parameters));
		}

		#endregion

		#region Private Members

		private const uint DatabaseId = 0;
		private const uint AcquisitionTimeoutSec = 30;
		/// <summary>
		/// Used for the log bounds, parsing log dates and setting the clock, so all three share
		/// second precision.
		/// </summary>
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		private const string DayFormat = "yyyy-MM-dd";
		private const string TnaModeKey = "time_and_attendance.tna_mode";
		private const string TnaExtendedModeKey = "time_and_attendance.tna_extended_mode";
		private const string KeyLabelPrefix = "time_and_attendance.key_label_";
		private const string AdminPasswordKey = "security.admin_password";
		/// <summary>
		/// The order of these fields must match the values array in CreateRecord and the indices 0
		/// to 4 in CreateUser.
		/// </summary>
		private static readonly string[] TextFields = { "name", "first_name", "pin", "card_sn", "expiry_date" };

		private readonly Terminal terminal = new Terminal();
		private readonly DatabaseProxy database;
		private readonly ConfigProxy config;

		private static Record CreateRecord(User user)
		{
			var record = new Record();
			// The id is stored as text, and CreateUser reads it back with int.Parse.
			record.SetRecordId(user.Id.ToString());
			var values = new[] { user.Name, user.FirstName, user.PinCode, user.CardSn, user.ExpiryDate?.ToString(DayFormat, CultureInfo.InvariantCulture) };
			for (var i = 0; i < TextFields.Length; i++)
				record.SetUserDataField(TextFields[i], Encoding.UTF8.GetBytes(values[i] ?? string.Empty));
			// Null fingerprints are skipped, so when BioData1 is null and BioData2 is not, the
			// second finger is stored at index 0 and comes back from CreateUser as BioData1.
			foreach (var fingerprint in new[] { user.BioData1, user.BioData2 }.Where(item => item != null))
			{
				var bioData = new BioData();
				bioData.SetBioData(fingerprint.Template, BioDataType.FINGERPRINT, fingerprint.Type);
				record.AddBioData(bioData);
			}
			return record;
		}

		private static User CreateUser(Record record)
		{
			var values = TextFields.Select(name => record.GetUserDataField(name)).Select(value => value == null || value.Length == 0 ? null : Encoding.UTF8.GetString(value)).ToList();
			return new User
			{
				Id = int.Parse(record.GetRecordId()),
				Name = values[0],
				FirstName = values[1],
				PinCode = values[2],
				CardSn = values[3],
				ExpiryDate = values[4] == null ? (DateTime?)null : DateTime.ParseExact(values[4], DayFormat, CultureInfo.InvariantCulture),
				BioData1 = record.GetBioDataListSize() > 0 ? CreateFingerprint(record.GetBioData(0)) : null,
				BioData2 = record.GetBioDataListSize() > 1 ? CreateFingerprint(record.GetBioData(1)) : null
			};
		}

		private static Fingerprint CreateFingerprint(BioData bioData)
		{
			return new Fingerprint { Template = bioData.GetData(), Type = bioData.GetFormat() };
		}

		/// <summary>
		/// Days of the week become the schedule's days (Monday first); times are written as HH:mm.
		/// </summary>
		private static AccessSchedule CreateSchedule(DataTypes.TimeZone timeZone)
		{
			var schedule = new AccessSchedule();
			schedule.SetScheduleIndex((uint)timeZone.Id);
			schedule.SetScheduleName(timeZone.Name);
			// Intervals are grouped by day, and (day + 6) % 7 moves Monday (1) to 0 and Sunday (0)
			// to 6.
			foreach (var day in timeZone.Intervals.GroupBy(interval => interval.Item1))
				schedule.SetDaySchedule((ScheduleDay)(((int)day.Key + 6) % 7), day.Select(interval =>
				{
					var range = new TimeRange();
					// The hh\:mm format keeps only the hours and minutes parts, so 08:30:45
					// becomes "08:30" and a span of exactly one day becomes "00:00".
					range.SetStartTime(interval.Item2.ToString(@"hh\:mm"));
					range.SetEndTime(interval.Item3.ToString(@"hh\:mm"));
					return range;
				}).ToArray());
			return schedule;
		}

		private static Parameter CreateParameter(string key, string value)
		{
			var parameter = new Parameter();
			parameter.SetParameter(key, value);
			return parameter;
		}

		/// <summary>
		/// Throws when any record or key of the call failed.
		/// </summary>
		private static void Check(StatusSet status)
		{
			// Only the global status is compared; the per-item statuses of the set are not read
			// here.
			if (status.GetGlobalStatus() != StatusValue.OPERATION_OK)
				throw new InvalidOperationException($"The terminal refused the operation: {status.GetGlobalStatus()}.");
		}

		#endregion
	}
}
