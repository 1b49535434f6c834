/*
 * Declares the COM-visible contracts for talking to an access-control terminal: interfaces made of
 * Get/Set method pairs, and enums with fixed numeric codes. Each interface and enum has a fixed
 * Guid, so COM clients bind to a stable identity; changing a Guid or an explicit enum value breaks
 * clients built against the old ones. ITerminal is the hub, exposing Create* methods that return
 * proxy objects for configuration, databases, logs, schedules and the user interface. Results that
 * hold several entries come back through iterator types with a HasNext/Next pair, which callers
 * drain in a loop. The two delegates at the end carry image and quality notifications.
 */
using System;
using System.Runtime.InteropServices;
namespace Ralsalio.ValsaRen.Maci
{
	/// <summary>
	/// Access and holiday schedules are addressed by uint index arrays for store, retrieve and
	/// delete. The door-open schedule has no index and is read, written or deleted as a single
	/// WeekSchedule.
	/// </summary>
	[Guid("209FEE54-1898-4E31-87D5-03F89E994AE7"), ComVisible(true)]
	public interface IScheduleManager
	{
		void DeleteAccessSchedule(uint[] schedule_indexes);
		void DeleteDoorOpenSchedule();
		void DeleteHolidaySchedule(uint[] schedule_indexes);
		AccessSchedule[] RetrieveAccessScheduleByIndex(uint[] schedule_indexes);
		WeekSchedule RetrieveDoorOpenSchedule();
		HolidaySchedule[] RetrieveHolidayScheduleByIndex(uint[] schedule_indexes);
		void StoreAccessSchedule(AccessSchedule[] schedule_data);
		void StoreDoorOpenSchedule(WeekSchedule schedule_data);
		void StoreHolidaySchedule(HolidaySchedule[] schedule_data);
	}
	/// <summary>
	/// GetGlobalStatus gives one summary value for the whole set. The three iterator methods walk
	/// every entry, only the errors, or only the warnings.
	/// </summary>
	[Guid("ceb462f2-40e3-423c-a0fa-f52e104a1d17"), ComVisible(true)]
	public interface IStatusSet
	{
		StatusValue GetGlobalStatus();
		StatusSetIterator Iterator();
		StatusSetIterator ErrorsIterator();
		StatusSetIterator WarningsIterator();
	}
	/// <summary>
	/// Call HasNext before each Next. The contract gives no way to rewind, so a second pass needs a
	/// new iterator from the StatusSet.
	/// </summary>
	[Guid("32a5dd39-2d4c-434d-9838-8b1a53b5f700"), ComVisible(true)]
	public interface IStatusSetIterator
	{
		bool HasNext();
		Status Next();
	}
	/// <summary>
	/// Uses the BaudRate, DataBits, ParityBit and StopBits enums. These are a different set from
	/// the SerialPort* enums used by ISerialConnectionParameters, so values from one cannot be cast
	/// straight into the other.
	/// </summary>
	[Guid("601FC918-0113-45c7-9423-056A1135EDF6"), ComVisible(true)]
	public interface ISerialCommunicationSettings
	{
		CommunicationSystem GetCommunicationSystem();
		void SetCommunicationSystem (CommunicationSystem value);
		BaudRate GetBaudRate();
		void SetBaudRate (BaudRate value);
		DataBits GetDataBits();
		void SetDataBits (DataBits value);
		ParityBit GetParityBit();
		void SetParityBit (ParityBit value);
		StopBits GetStopBits();
		void SetStopBits (StopBits value);
		uint GetNetId();
		void SetNetId (uint value);
	}
	/// <summary>
	/// Holds serial connection settings and inherits IConnectionParameters. Baud rate, parity and
	/// stop bits are SerialPort* codes, while character size is a plain uint.
	/// </summary>
	[Guid("9925788e-79c6-42aa-8bfe-74596c47fba2"), ComVisible(true)]
	public interface ISerialConnectionParameters : IConnectionParameters
	{		
		void SetPortIdentifier(string port);
		string GetPort();
		void SetBaudRate(SerialPortBaudRate baud_rate);
		SerialPortBaudRate GetBaudRate();
		void SetParity(SerialPortParity parity);
		SerialPortParity GetParity();
		void SetStopBits(SerialPortStopBits stop_bits);
		SerialPortStopBits GetStopBits();
		void SetCharacterSize(uint character_size);
		uint GetCharacterSize();		
	}
	/// <summary>
	/// Extends ITcpConnectionParameters, so an SSL connection also carries the IP address and port,
	/// plus client certificate and CA paths.
	/// </summary>
	[Guid("a1e1c803-f015-4f2f-9d6a-a9d832c2d142"), ComVisible(true)]
	public interface ISslConnectionParameters : ITcpConnectionParameters
	{
		void SetClientCertPath(string client_cert_path);
		string GetClientCertPath();
		void SetClientCertPassphrase(string client_cert_passphrase);
		string GetClientCertPassphrase();
		void SetTerminalCaPath(string terminal_ca_path);
		string GetTerminalCaPath();
	}
	[ComVisible(true), Guid("a02351e8-0e84-42dc-b3ba-9cb4a939d812")]
	public interface IStatus
	{
		string GetIdentifier();
		StatusValue GetValue();
	}
	/// <summary>
	/// The port is a ushort, so it cannot go beyond 65535. The setter is named SetPortNumber and
	/// the getter GetPort.
	/// </summary>
	[ComVisible(true), Guid("2d7e893a-a22b-484a-9085-0bbe6ad98bde")]
	public interface ITcpConnectionParameters : IConnectionParameters
	{
		void SetIpAddress(string ip_address);
		string GetIpAddress();
		void SetPortNumber(ushort port);
		ushort GetPort();
	}
	/// <summary>
	/// Combines read-only identity queries (type, versions, buffer sizes, biometric sensor info)
	/// with actions such as Connect, SendCommand, Reboot and FactoryReset. It also has factory
	/// methods for the per-area proxy objects.
	/// </summary>
	[ComVisible(true), Guid("ACBAC476-3727-44F1-9228-1AB07247A4E9")]
	public interface ITerminal
	{
		TerminalType GetTerminalType();
		PlatformType GetPlatformType();
		KeyboardType GetKeyboardType();
		ReaderType GetReaderType();
		ScreenType GetScreenType();		
		BuzzerType GetBuzzerType();
		string GetSerialNumber();
		string GetExtendedSerialNumber();
		string GetEmbeddedMaciVersion();
		string GetContactlessVersion();
		string GetBioSensorProductInfo();
		string GetBioSensorSensorInfo();
		string GetBioSensorSoftwareInfo();
		string GetBioSensorVersionInfo();
		string GetBioApplicationName();
		string GetBioApplicationVersion();
		string GetBioApplicationComment();
		uint GetMinorFirmwareVersion();
		uint GetMajorFirmwareVersion();
		uint GetReceiptBufferSize();
		uint GetSendBufferSize();
		uint GetDatabaseCount();
		uint GetMaxNumberOfUsersPerBase();
		string[] GetDescriptors();
		TerminalPeripheral[] GetPeripherals();
		string GetDescriptorValue(string descriptor);
		/// <summary>
		/// Takes a ConnectionParameters object, which can be the serial, TCP or SSL parameter type,
		/// plus the application protocol to use over it.
		/// </summary>
		void Connect(ConnectionParameters parameters, ApplicationProtocol application);
		byte[] SendCommand(byte[] command);
		ConfigProxy CreateConfigProxy();
		DatabaseProxy CreateDatabaseProxy(uint db_id);
		UserInterface CreateUserInterface();
		ExternalLinks CreateExternalLinks();
		UserLogProxy CreateUserLogProxy(string file_name);
		/// <summary>
		/// card_detection_timeout is passed straight to the encoder it creates. Its unit is not
		/// stated here, unlike the millisecond timeout below.
		/// </summary>
		Encoder CreateCardEncoder(uint card_detection_timeout);
		LogProxy CreateLogProxy();
		BioManager CreateBioManager();
		KeyManagementSystem CreateKeyManagementSystem();
		ScheduleManager CreateScheduleManager();
		byte[] Ping(byte[] echo);
		void FactoryReset(FactoryResetSettings[] settings);
		void Reboot();
		void OpenDistantSession();
		void CloseDistantSession();
		/// <summary>
		/// Get and set the timeout in milliseconds as a uint. A value of 0 has no meaning defined
		/// by this contract.
		/// </summary>
		uint GetTimeoutInMs();
		void SetTimeoutInMs(uint timeout);
		string[] GetDiskContent(string disk_name);
		/// <summary>
		/// Returns a StatusSet rather than throwing for each result, so callers read its global
		/// status and iterate its errors to see how the update went.
		/// </summary>
		StatusSet UpdateSoftware(byte[] binary_update, FirmwareFileFormat file_format, bool is_reboot_required);
		void RetrieveVersion();
		JobcodeCategory[] RetrieveJobcodeCategoriesIndexes();
		JobcodeCategory[] RetrieveJobcodeCategories(uint[] value);
		void AddJobcodeCategories(JobcodeCategory[] value);
		void EraseJobcodeCategories();
		/// <summary>
		/// Returns a StatusSet from removing several categories by index, while
		/// EraseJobcodeCategories clears them all and returns nothing.
		/// </summary>
		StatusSet RemoveJobcodeCategories(uint[] value);
		bool CheckUserInJobcode(string user_id, uint job_code);
		void UploadFile(FileDetails value);
		FileDetails DownloadFile(FileDetails value);
		void DeleteFile(FileDetails value);
		FileDetails[] RetrieveAvailableFiles(FileType value);
	}
	/// <summary>
	/// Start and end times are plain strings. Their format and any start-before-end check are left
	/// to the implementation.
	/// </summary>
	[Guid("a06630b5-c8d8-4c6e-8e1a-6046f32c9185"), ComVisible(true)]
	public interface ITimeRange
	{
		void SetStartTime(string start_time);
		void SetEndTime(string end_time);
		string GetStartTime();
		string GetEndTime();
	}
	[Guid("ecfbf41c-a6e4-418d-b53a-466e09af236e"), ComVisible(true)]
	public interface ITimeZoneSettings
	{
		TimeZoneType GetTimeZoneType();
	}
	[Guid("d1093b77-02b3-436d-a453-2869154f8ecb"), ComVisible(true)]
	public interface IUsbScriptKey
	{
		void SetKey(byte[] key);
		byte[] GetKey();
	}
	[ComVisible(true), Guid("ba5d37e0-9f3f-45da-90ac-643a2ac90e1b")]
	public interface IUserControlCheck
	{
		bool GetAccessScheduleCheck();
		bool GetBioCheck();
		bool GetBiopinCheck();
		bool GetDuressCheck();
		bool GetExpiryDateCheck();
		bool GetFaceDetectionCheck();
		bool GetFaceDetectionMandatory();
		bool GetFaceDetectionPhotoCheck();
		bool GetHolidayScheduleCheck();
		bool GetIdCheckDB();
		bool GetIdCheckSC();
		bool GetMultiUsrCheck();
		bool GetPinCheck();
		bool GetStolenSCListCheck();
		bool GetUsrRuleCheck();
		bool GetVIPListCheck();
		bool GetWhiteListCheck();
		bool GetTnaExtModeCheck();
		bool GetJobCodeListCheck();
	}
	[Guid("29e442e1-dd78-479d-a816-c854eae6aa0f"), ComVisible(true)]
	public interface IUserControlReference
	{
		bool GetAccessScheduleRefInDB();
		bool GetControlModeRefInDB();
		bool GetExpiryDateRefInDB();
		bool GetFingerRefInDB();
		bool GetHolidayScheduleRefInDB();
		bool GetIdCheckRefInDB();
		bool GetIdCheckRefOnSC();
		bool GetPinRefInDB();
		bool GetUserRecordRefInDB();
	}
	/// <summary>
	/// DisplayScreen places the message at a pixel offset for display_duration. ReadKey shows
	/// prompt_line and waits up to time_of_input.
	/// </summary>
	[Guid("DDA41B3B-B383-4299-AA6D-28CCF2737F1D"), ComVisible(true)]
	public interface IUserInterface
	{
		void DisplayScreen(uint horizontal_pixel_offset, uint vertical_pixel_offset, uint display_duration, string message);
		string ReadKey (string prompt_line, uint time_of_input);
		void EraseLanguageFile(string language);
		byte[] ReadLanguageFile(string language);
		/// <summary>
		/// Reads a language name by its position in a sorted list of language files, not by the
		/// name used in ReadLanguageFile and EraseLanguageFile.
		/// </summary>
		string ReadLanguageName(uint sorted_file_number);
		void UploadLanguageFile(byte[] language_file);
	}
	[Guid("e1c6d6e0-1dcc-4eb6-93d1-14c372640fb4"), ComVisible(true)]
	public interface IUserLogIterator
	{
		bool HasNext();
		byte[] Next();
	}
	/// <summary>
	/// RetrieveNumberOfLogEntries and RetrieveLogEntries take the same byte pattern filter. A
	/// caller can count the matches first and then page through them with offset and max_logs.
	/// </summary>
	[Guid("44996EB5-300B-4FB9-8B8E-FCD68137F531"), ComVisible(true)]
	public interface IUserLogProxy
	{
		void CreateLogFile(uint log_file_size);
		void DeleteLogFile();
		/// <summary>
		/// Entries are passed as object[] so COM clients can send variant arrays. The StatusSet
		/// reports the result for each entry.
		/// </summary>
		StatusSet AddLogEntries(object[] log_entries);
		uint RetrieveNumberOfLogEntries(byte[] pattern);
		UserLogIterator RetrieveLogEntries(uint offset, uint max_logs, byte[] pattern);
	}
	[Guid("bad4662c-5b42-4388-8138-1cf3dc7cb6ff"), ComVisible(true)]
	public interface IUsersDetailedStatus
	{
		uint GetAllUsersDbCapacity();
		uint GetAllUsersDbSize();
		TerminalClass GetUsersDetailedStatusType();
	}
	[Guid("2C9A00D6-B189-4A52-A991-C5844B66779C"), ComVisible(true)]
	public interface IVerificationResult
	{
		BiometricStatus GetStatus();
		uint GetMatchingScore();
	}
	[Guid("82692e03-64df-4324-a8a8-038998199d97"), ComVisible(true)]
	public interface IVideoPhoneParameters
	{
		string GetIpAddress();
		uint GetPortNumber();
		string GetProfileName();
		void SetIpAddress(string ip_address);
		void SetPortNumber(uint port_number);
		void SetProfileName(string profile_name);
	}
	/// <summary>
	/// Each ScheduleDay maps to an array of TimeRange, so one day can hold several open intervals.
	/// </summary>
	[Guid("097599ac-767c-4cd4-ad6c-3b4f93b69606"), ComVisible(true)]
	public interface IWeekSchedule
	{
		TimeRange[] GetDaySchedule(ScheduleDay day);
		void SetDaySchedule(ScheduleDay day, TimeRange[] entries);
	}
	[Guid("3B3562DF-AD28-44CF-B3CC-8A30B2BA0D9E"), ComVisible(true)]
	public interface IWifiSettings
	{
		string GetBSSID();
		WifiEncryptionType GetEncryptionType();
		uint GetFrequency();
		string GetPassword();
		uint GetSignalLevel();
		string GetSSID();
		uint GetWepKeyIndex();
		void SetBSSID (string value);
		void SetEncryptionType (WifiEncryptionType value);
		void SetFrequency (uint value);
		void SetPassword (string value);
		void SetSignalLevel (uint value);
		void SetSSID (string value);
		void SetWepKeyIndex (uint value);
	}
	[Guid("295dad32-5e1a-4b7a-9561-94b957ecc4b1"), ComVisible(true)]
	public enum IdentificationLogEvent
	{
		UNKNOWN_IDENT = 0,
		IDENT = 1,
	}
	/// <summary>
	/// COMPRESSION_UNKNOWN is -1, which keeps it apart from COMPRESSION_NONE at 0.
	/// </summary>
	[Guid("bc2460b9-7290-47f0-83b1-f76fef42139e"), ComVisible(true)]	
	public enum ImageCompressionAlgorithm
	{
		COMPRESSION_UNKNOWN	= -1,
		COMPRESSION_NONE	= 0,
		COMPRESSION_V1		= 1,
		COMPRESSION_WSQ		= 2,
	}
	[Guid("442B7BCE-1B85-4E78-BFF0-996F529AEDE9"), ComVisible(true)]	
	public enum IpChannel
	{
		NO_IP_CHANNEL = 0,
		ETHERNET = 1,
		WIFI = 2,
		GPRS = 3,
	}
	[Guid("FE589656-2749-4f39-910F-EE80579C66ED"), ComVisible(true)]	
	public enum IpVersion
	{
		NO_IP_VERSION = 0,
		IP_V4 = 1,
		IP_V6 = 2,
	}
	[Guid("09184136-C814-459B-879C-E67EFA0C44C9"), ComVisible(true)]	
	public enum KeyboardType
	{
		NO_KEYBOARD = 0,
		KBD_16_KEYS = 16,
		KBD_16_KEYS_1000 = 17,
		KBD_18_KEYS = 18,
		KBD_24_KEYS = 24,
		KBD_TOUCH = 32769,
	}
	/// <summary>
	/// LOG_ACTION_UNDEFINED is 0, and the real codes run from 1 to 44 with no gaps.
	/// </summary>
	[Guid("cfdb66c9-a51e-4cc2-98c9-1a7a3a027910"), ComVisible(true)]	
	public enum LogAction
	{
		LOG_ACTION_UNDEFINED									= 0,
		LOG_ACTION_DURESS_FINGER_DETECTED						= 1,
		LOG_ACTION_FAKE_FINGER_DETECTED							= 2,
		LOG_ACTION_USER_CONTROL_SUCCESSFUL						= 3,
		LOG_ACTION_BIOMETRIC_MISMATCH							= 4,
		LOG_ACTION_PIN_MISMATCH									= 5,
		LOG_ACTION_USER_ID_NOT_IN_DB							= 6,
		LOG_ACTION_CONTROL_TIMED_OUT							= 7,
		LOG_ACTION_REJECTED_BY_SCHEDULE							= 8,
		LOG_ACTION_TEMP_VALIDITY_EXPIRED						= 9,
		LOG_ACTION_USER_NOT_IN_WHITE_LIST						= 10,
		LOG_ACTION_BLACK_LISTED_CARD							= 11,
		LOG_ACTION_FACE_NOT_DETECTED							= 12,
		LOG_ACTION_TRANSACTION_LOG_FULL							= 13,
		LOG_ACTION_CONTROLLER_FEEDBACK_ACTION					= 14,
		LOG_ACTION_JOB_CODE_CHECK_FAILURE						= 15,
		LOG_ACTION_USER_RULE_CHECK_FAILURE						= 16,
		LOG_ACTION_DOOR_OPENED_FOR_TOO_LONG						= 17,
		LOG_ACTION_DOOR_FORCED_OPEN								= 18,
		LOG_ACTION_DOOR_CLOSED_AFTER_ALARM						= 19,
		LOG_ACTION_DOOR_UNLOCKED								= 20,
		LOG_ACTION_DOOR_LOCKED_BACK								= 21,
		LOG_ACTION_MANAGEMENT_MENU_LOGIN						= 22,
		LOG_ACTION_MANAGEMENT_MENU_LOGOUT						= 23,
		LOG_ACTION_DATABASE_DELETED								= 24,
		LOG_ACTION_ENROLLMENT_COMPLETED							= 25,
		LOG_ACTION_USER_DELETED									= 26,
		LOG_ACTION_USER_MODIFICATION_COMPLETED					= 27,
		LOG_ACTION_CLS_CARD_ENCODED								= 28,
		LOG_ACTION_CLS_CARD_RESET								= 29,
		LOG_ACTION_SETTINGS_CHANGED								= 30,
		LOG_ACTION_CLS_CARD_SECURITY_KEY_RESET					= 31,
		LOG_ACTION_SECURITY_POLICY_CHANGED						= 32,
		LOG_ACTION_TAMPER_DETECTED								= 33,
		LOG_ACTION_TAMPER_CLEARED								= 34,
		LOG_ACTION_TERMINAL_BOOT_COMPLETED						= 35,
		LOG_ACTION_FIRMWARE_UPGRADE								= 36,
		LOG_ACTION_ADD_USER										= 37,
		LOG_ACTION_REBOOT_INITIATED								= 38,
		LOG_ACTION_MULTI_USER_INTERMEDIATE_ID					= 39,
		LOG_ACTION_TRIGGERS_BLOCKED								= 40,
		LOG_ACTION_TRIGGERS_BACK_TO_NORMAL						= 41,
		LOG_ACTION_USR_TIMED_ANTI_PASSBACK						= 42,
		LOG_ACTION_SENSOR_RECOVERY_START						= 43,
		LOG_ACTION_SENSOR_RECOVERY_END							= 44,
		// Names the Sagem plugin reads the entry and refusal actions by.
		PeopleEnter												= LOG_ACTION_USER_CONTROL_SUCCESSFUL,
		/// <summary>
		/// An alias shares its number with an existing member, so Enum.ToString on value 6 may give
		/// either name. Compare values, not names, when matching log actions.
		/// </summary>
		AccessDeniedPass										= LOG_ACTION_USER_ID_NOT_IN_DB,
		AccessDeniedAny											= LOG_ACTION_BIOMETRIC_MISMATCH,
		/// <summary>
		/// 45 is one past the last real code, 44. The aliases above it reuse lower codes, so they
		/// do not raise this bound.
		/// </summary>
		LOG_ACTION_MAX_CODE										= 45
	};
	[Guid("08281C87-1E79-469F-8AFF-267F29387E48"), ComVisible(true)]	
	public enum LogResult
	{
		LOG_BIO_OK					= 0,
		LOG_BIO_FAILED				= 1,
		LOG_BIO_NOT_ON_TIME			= 2,
		LOG_FAKE_FINGER_DETECTED	= 3,
		LOG_BIO_TIMEOUT				= 4,
		LOG_AUTH_PK					= 5,
		LOG_BIO_ERROR				= 6,
	}
	[Guid("2701B9A5-57CE-4C2E-A2B2-2A4DABD21674"), ComVisible(true)]	
	public enum MonthInYear
	{
		/// <summary>
		/// With NO_MONTH_IN_YEAR at 0 and implicit increments, JANUARY is 1 and DECEMBER is 12, so
		/// a calendar month number casts straight to its member.
		/// </summary>
		NO_MONTH_IN_YEAR = 0,
		JANUARY,
		FEBRUARY,
		MARCH,
		APRIL,
		MAY,
		JUNE,
		JULY,
		AUGUST,
		SEPTEMBER,
		OCTOBER,
		NOVEMBER,
		DECEMBER,
	}
	[Guid("d88e9419-858d-470f-b4f9-484fb974f4cd"), ComVisible(true)]
	public enum OperationLogFilter
	{
		/// <summary>
		/// No explicit values, so ALL is 0 and PHOTO_STATUS is 5. Reordering the members would
		/// change the codes.
		/// </summary>
		ALL,
		ACTION_STATUS,
		DATE_TIME,
		USER_ID,
		LOG_ACTION,
		PHOTO_STATUS,
	}
	[Guid("d38466c2-312c-44aa-bde8-a84e66a8893b"), ComVisible(true)]
	public enum OperationLogStatus
	{
		/// <summary>
		/// Implicitly numbered: ACTION_FAIL is 0 and ACTION_PASS is 1.
		/// </summary>
		ACTION_FAIL,
		ACTION_PASS,
	}
	[Guid("FF54613A-5255-42de-A70E-61B18AF6CE4C"), ComVisible(true)]	
	public enum ParityBit
	{
		/// <summary>
		/// PARITY_NOT_SET is -1, so an unset parity stays distinct from an explicit NO_PARITY at 0.
		/// </summary>
		PARITY_NOT_SET = -1,
		NO_PARITY = 0,
		ODD_PARITY = 1,
		EVEN_PARITY = 2,
	}
	[ComVisible(true), Guid("CB6BB74A-6C25-4794-A43A-8D4FF2341B14")]
	public enum PassphraseId
	{
		PASSPHRASE_ID_UNKNOWN = -1,
		PASSPHRASE_ID_SSL_PROFILE_0 = 0,
		PASSPHRASE_ID_SSL_PROFILE_1 = 1,
	}
	[Guid("32d0af06-8c58-4ec5-b4bc-70d4654aee13"), ComVisible(true)]
	public enum PlatformType
	{
		/// <summary>
		/// Values are explicit and not in declaration order: MEP is 11 and MA500 is 12, and 4 and
		/// 10 have no name. Casting an unnamed code still yields a PlatformType value with no
		/// matching member.
		/// </summary>
		PLATFORM_UNKNOWN = 0,
		PLATFORM_EFT30_V2 = 1,
		PLATFORM_EFT30_V3 = 2,
		PLATFORM_EFT930 = 3, 
		PLATFORM_TWIN = 5,
		PLATFORM_UCM = 6,
		PLATFORM_RADIO_BASE = 7,
		PLATFORM_EFT930S = 8,
		PLATFORM_MA2G = 9,
		PLATFORM_MA500 = 12,
		PLATFORM_MEP = 11
	}
	[ComVisible(true), Guid("8b439618-b0a9-446e-84a1-446e804c9e7b")]
	public enum PressedKey
	{
		/// <summary>
		/// KEY_0 through KEY_9 are 0 through 9, so a digit key's value equals its digit. After
		/// them, DOT_KEY is 10 and UNKNOWN_KEY is 15.
		/// </summary>
		KEY_0 = 0,
		KEY_1,
		KEY_2,
		KEY_3,
		KEY_4,
		KEY_5,
		KEY_6,
		KEY_7,
		KEY_8,
		KEY_9,
		DOT_KEY,
		YELLOW_KEY,
		GREEN_KEY,
		UP_KEY,
		DOWN_KEY,
		UNKNOWN_KEY
	}
	[Guid("4FAC5F61-0C4C-4EE3-A11A-24403FF8CA42"), ComVisible(true)]	
	public enum ReaderType
	{
		NO_READER	= 0,
		MIFARE		= 1,
		HID			= 2,
	}
	[Guid("9C5742EE-5868-46C3-874D-94E776A2908C"), ComVisible(true)]	
	public enum ReturnMatchingScore
	{
		MATCHING_SCORE_DISABLED = 0,
		MATCHING_SCORE_ENABLED	= 1,
	};
	[Guid("f6683890-6bda-4979-8cbd-7d31a41b7695"), ComVisible(true)]
	public enum ScheduleDay
	{
		/// <summary>
		/// Monday is 0 and Sunday is 6. System.DayOfWeek puts Sunday at 0 and Monday at 1, so
		/// converting needs a mapping; for example, DayOfWeek.Monday is 1, which would cast to
		/// SCHEDULE_TUESDAY.
		/// </summary>
		SCHEDULE_MONDAY,
		SCHEDULE_TUESDAY,
		SCHEDULE_WEDNESDAY,
		SCHEDULE_THURSDAY,
		SCHEDULE_FRIDAY,
		SCHEDULE_SATURDAY,
		SCHEDULE_SUNDAY
	}
	[Guid("5E844AF7-2D5C-4AA1-8C51-43B3B44EC250"), ComVisible(true)]	
	public enum ScreenType
	{
		NO_SCREEN					= 0,
		TERM_DISPLAY_2L_ALPHA		= 1,
		TERM_DISPLAY_2L_GRAPHIC		= 2,
		TERM_DISPLAY_4L_GRAPHIC		= 3,
		TERM_DISPLAY_8L_GRAPHIC		= 4,
		TERM_DISPLAY_GRAPHIC_128x64	= 5,
		TERM_DISPLAY_GRAPHIC_128x128 = 6,
		TERM_DISPLAY_GRAPHIC_800x600	= 7,
	}
	[Guid("F4CD91A5-5AE1-4504-824F-9859897E7A46"), ComVisible(true)]
	public enum SecurityPolicy
	{
		/// <summary>
		/// KEY_B and KEY_A_THEN_B are implicitly 1 and 2.
		/// </summary>
		KEY_A = 0,
		KEY_B,
		KEY_A_THEN_B,
	}
	[Guid("D56C471F-9220-408E-8379-E09CC03DBA7A"), ComVisible(true)]
	public enum SerialPortBaudRate
	{
		/// <summary>
		/// The values are indexes, not rates: 115200 baud is code 4. A rate number must be mapped
		/// to its code, not cast.
		/// </summary>
		Serial_9600_baud_rate		= 0,
		Serial_19200_baud_rate	= 1,
		Serial_38400_baud_rate	= 2,
		Serial_57600_baud_rate	= 3,
		Serial_115200_baud_rate	= 4,
	}
	[Guid("DB979C20-2288-4321-9D94-7168EA323F70"), ComVisible(true)]
	public enum SerialPortParity
	{
		Serial_parity_none = 0,
		Serial_parity_odd = 1,
		Serial_parity_even = 2,
	}
	[Guid("B286674C-3C29-4808-A42C-626CF4C8D356"), ComVisible(true)]
	public enum SerialPortStopBits
	{
		/// <summary>
		/// The values are indexes: one and a half stop bits is 1, and two stop bits is 2.
		/// </summary>
		Serial_stop_bits_one		= 0,
		Serial_stop_bits_onepointfive		= 1,
		Serial_stop_bits_two		= 2,
	}
	[Guid("01805C83-DE2B-458F-96AE-985F0694561E"), ComVisible(true)]	
	public enum SpecialCardType
	{
		SPECIAL_CARD_UNKNOWN = 0,
		SPECIAL_CARD_HID_KEY_ROLLER = 1,
		SPECIAL_CARD_HID_CONFIGURATION = 2,
	}
	/// <summary>
	/// Carries a raw image buffer with its width, height, resolutions, compression and bits per
	/// pixel. The receiver needs compression_algorithm to know whether vecbuffer holds raw pixels
	/// or compressed data.
	/// </summary>
	public delegate void ImageEvent(byte[] vecbuffer, int width, int horizontal_resolution, int height, int vertical_resolution, ImageCompressionAlgorithm compression_algorithm, int bits_per_pixel);	
	/// <summary>
	/// Carries only an int quality code. Its range is not defined here.
	/// </summary>
	public delegate void QualityEvent(int quality_event);
}
