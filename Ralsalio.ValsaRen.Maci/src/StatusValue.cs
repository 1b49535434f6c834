using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
	/// <summary>   This enumeration list all 
	/// the return status values used by the  <c>Maci</c> COM interfaces.
	/// <br>While sending command to a Ralsalio terminal,  the command response status mainly depends on the result of the command treatment.
	/// </br>
	/// <br>It can also depend on a bad status given us  by the RalsalioSoft <b>TL</b>, while the command have been sent to the terminal, as well before eventually collect its answer.
	/// </br>
	/// <br>TL status values are detailed in the <i>VFAST_TerminalInterface_Specification_Document</i>.
	/// </br>
	/// </summary>
	/// <remarks>
	/// 	<para>The property <see cref = "P:Ralsalio.ValsaRen.Maci.IStatus.status" />  is used by <c>Maci</c> COM interfaces in order to send informations about the  operation result.</para>
	/// 	<para>This property shall be accessed with a value given by the <c>StatusValue</c> enumeration.</para>
	/// </remarks>
	[Guid("CE31E4F0-DFCE-4701-A648-10A4A4C13C20")]
	[ComVisible(true)]
	public enum StatusValue
	{
		/// <summary>
		/// These numbers are the values COM callers receive, so each existing member must keep its
		/// value. New codes can only be added after the last one.
		/// </summary>
		OPERATION_OK = 0,
		/// <summary>
		/// Only OPERATION_OK (0) means full success. Code that tests for success should compare
		/// against 0 and not use a range.
		/// </summary>
		OPERATION_WAIT = 1,
		OPERATION_WARNING = 2,
		OPERATION_ERROR = 3,
		OPERATION_FAIL = 4,
		/// <summary>
		/// By name, members ending in _WARNING report a problem with the data while members ending
		/// in _ERROR report a failure. The numbers are not grouped by severity, so callers must
		/// check the name of each code and cannot rely on a numeric range.
		/// </summary>
		BAD_RECORD_FIELD_NAME_WARNING = 5,
		DB_FIELD_NAME_NOT_EXIST_IN_RECORD_WARNING = 6,
		BAD_FIELD_SIZE_WARNING = 7,
		BAD_BIOMETRIC_DATA_NUMBER_ERROR = 8,
		RECORD_ID_GREATER_THAN_ID_MAX_SIZE_ERROR = 9,
		NO_CHECK_ON_TEMPLATE_WARNING = 10,
		/// <summary>
		/// Codes 11 to 25 are raised by the library itself while checking responses, parameters and
		/// log files. The TERMINAL_ codes from 26 upward carry a status returned by the terminal.
		/// </summary>
		INVALID_RESPONSE_ERROR = 11,
		INVALID_PARAMETER_ERROR = 12,
		DIFFERENT_RESPONSE_ERROR = 13,
		DIFFERENT_PAYLOAD_ERROR = 14,
		DATABASE_ERASURE_FAILURE_ERROR = 15,
		LOG_ERASURE_FAILURE_ERROR = 16,
		RECORD_DELETION_FAILURE_ERROR = 17,
		TERMINAL_LOG_DISK_ERROR = 18,
		TERMINAL_LOG_FILE_ALREADY_EXIST_ERROR = 19,
		TERMINAL_LOG_FILE_CREATION_ERROR = 20,
		TERMINAL_LOG_FILE_NOT_EXIST_ERROR = 21,
		TERMINAL_LOG_FILE_DELETION_ERROR = 22,
		TERMINAL_LOG_FILE_IS_FULL_ERROR = 23,
		TERMINAL_LOG_FILE_WRITE_ERROR = 24,
		TERMINAL_LOG_FILE_READ_ERROR = 25,
		/// <summary>
		/// Codes 26 to 41 form the TERMINAL_SOM_ group and stay together. A new SOM code must go at
		/// the end of the list, not here, so that no later value shifts.
		/// </summary>
		TERMINAL_SOM_ERROR = 26,
		TERMINAL_SOM_FS_ERROR = 27,
		TERMINAL_SOM_MEM_ERROR = 28,
		TERMINAL_SOM_INVALID_KEY_VERSION_ERROR = 29,
		TERMINAL_SOM_INVALID_PARAMETER_ERROR = 30,
		TERMINAL_SOM_KEY_NOT_FOUND_ERROR = 31,
		TERMINAL_SOM_INTERNAL_ERROR = 32,
		TERMINAL_SOM_NOT_OPENED_ERROR = 33,
		TERMINAL_SOM_ACCESS_DENIED_ERROR = 34,
		TERMINAL_SOM_ACCESS_FILE_DOES_NOT_EXIST_ERROR = 35,
		TERMINAL_SOM_KEY_DOES_NOT_EXIST_ERROR = 36,
		TERMINAL_SOM_FILE_DOES_NOT_EXIST_ERROR = 37,
		TERMINAL_SOM_CAN_NOT_OPEN_ACCESS_FILE_ERROR = 38,
		TERMINAL_SOM_CAN_NOT_WRITE_ACCESS_FILE_ERROR = 39,
		TERMINAL_SOM_CAN_NOT_READ_ACCESS_FILE_ERROR = 40,
		TERMINAL_SOM_BAD_SIGNATURE_ERROR = 41,
		TERMINAL_COMMAND_ERROR = 42,
		TERMINAL_BAD_PARAM_ERROR = 43,
		TERMINAL_BAD_BIO_ERROR = 44,
		TERMINAL_INVALID_USER_ID_ERROR = 45,
		TERMINAL_INVALID_USER_DATA_ERROR = 46,
		TERMINAL_OPERATION_TIMEOUT_ERROR = 47,
		TERMINAL_INVALID_PROTOCOL_ERROR = 48,
		TERMINAL_USER_ALREADY_ENROLLED_ERROR = 49,
		TERMINAL_BASE_EMPTY_ERROR = 50,
		TERMINAL_BASE_FULL_ERROR = 51,
		TERMINAL_BASE_NOT_FOUND_ERROR = 52,
		TERMINAL_BASE_ALREADY_EXISTS_ERROR = 53,
		TERMINAL_BIO_OPERATION_IN_PROGRESS_ERROR = 54,
		TERMINAL_COMMAND_IN_PROGRESS_ERROR = 55,
		TERMINAL_INVALID_FLASH_TYPE_ERROR = 56,
		TERMINAL_NO_SPACE_LEFT_ERROR = 57,
		TERMINAL_ADMIN_MODE_IN_USE_ERROR = 58,
		TERMINAL_FILE_SIGNATURE_ERROR = 59,
		TERMINAL_CARD_ERROR = 60,
		TERMINAL_SERIAL_LINK_CONFIG_ERROR = 61,
		TERMINAL_WIEGAND_DATACLOCK_ERROR = 62,
		TERMINAL_NETWORK_CONFIG_ERROR = 63,
		TERMINAL_OUT_OF_FIELD_ERROR = 64,
		TERMINAL_ACCESS_DENIED_ERROR = 65,
		TERMINAL_FIELD_NOT_FOUND_ERROR = 66,
		TERMINAL_INVALID_FIELD_ERROR = 67,
		TERMINAL_KEYS_CANNOT_BE_CHANGED_ERROR = 68,
		TERMINAL_USER_NOT_FOUND_ERROR = 69,
		TERMINAL_COMMAND_ABORTED_ERROR = 70,
		TERMINAL_SAME_FINGER_ERROR = 71,
		TERMINAL_NO_HIT_ERROR = 72,
		TERMINAL_SECU_CERTIF_NOT_EXIST_ERROR = 73,
		TERMINAL_INVALID_ENTRY_ERROR = 74,
		TERMINAL_SECU_ANTIREPLAY_ERROR = 75,
		TERMINAL_BAD_SESSION_STATE_ERROR = 76,
		TERMINAL_SECU_ERROR = 77,
		TERMINAL_SECU_AUTHENTICATION_ERROR = 78,
		TERMINAL_NO_LICENSE_MSO_ERROR = 79,
		TERMINAL_FAKE_FINGER_DETECTED_ERROR = 80,
		TERMINAL_MOIST_FINGER_ERROR = 81,
		TERMINAL_OTP_NOT_INITIALIZED_ERROR = 82,
		TERMINAL_NO_MORE_OTP_ERROR = 83,
		TERMINAL_OTP_ENROLL_NEEDED_ERROR = 84,
		TERMINAL_OTP_NO_HIT_ERROR = 85,
		TERMINAL_OPTP_REENROLL_NOT_ALLOWED_ERROR = 86,
		TERMINAL_OTP_ENROLL_FAILED_ERROR = 87,
		TERMINAL_OTP_IDENT_FAILED_ERROR = 88,
		TERMINAL_OTP_PIN_NEEDED_ERROR = 89,
		TERMINAL_BAD_SUB_COMMAND_ERROR = 90,
		TERMINAL_SOFTWARE_UPGRADE_FAILED_ERROR = 91,
		TERMINAL_UEPS_SECU_ERROR = 92,
		TERMINAL_NO_UEPS_KEYS_ERROR = 93,
		TERMINAL_UEPS_ERROR_FILE_ERROR = 94,
		TERMINAL_UEPS_BAD_KEY_ID_ERROR = 95,
		TERMINAL_UEPS_SECURE_SESSION_NOT_CREATED_ERROR = 96,
		TERMINAL_UEPS_KEY_ID_NOT_FOUND_ERROR = 97,
		TERMINAL_UEPS_DEFAULT_SESSION_NOT_CREATED_ERROR = 98,
		TERMINAL_FVP_MINUTIAE_SECURITY_MISMATCH_ERROR = 99,
		TERMINAL_OPERATION_NOT_SUPPORTED_ERROR = 100,
		TERMINAL_FVP_MINUTIAE_MIX_ERROR = 101,
		TERMINAL_FINGER_MISPLACED_OR_WITHDRAWN_ERROR = 102,
		TERMINAL_SENSOR_KO_ERROR = 103,
		TERMINAL_NO_LICENSE_FVP_ERROR = 104,
		TERMINAL_ADVANCED_SECURITY_LEVEL_MISMATCH_ERROR = 105,
		/// <summary>
		/// This member and a few others nearby have no _ERROR suffix. Code that picks out errors by
		/// the name suffix will miss them, so compare by value.
		/// </summary>
		TERMINAL_INCONSISTENT_PARAMETERS = 106,
		TERMINAL_OTP_LOCK_SET_PARAM_ERROR = 107,
		TERMINAL_OTP_LOCK_ENROLL_ERROR = 108,
		TERMINAL_OTP_LOCK_GEN_OTP_ERROR = 109,
		TERMINAL_DEVICE_LOCKED_ERROR = 110,
		TERMINAL_DEVICE_NOT_LOCK_ERROR = 111,
		TERMINAL_CMD_NOT_IMPLEMENTED_ERROR = 112,
		TERMINAL_DISTANT_SESSION_REMAINS_OPEN_ERROR = 113,
		TERMINAL_DISTANT_SESSION_REMAINS_CLOSED_ERROR = 114,
		TERMINAL_FILE_NOT_FOUND_ERROR = 115,
		TERMINAL_FILE_INVALID_EXTENSION_ERROR = 116,
		TERMINAL_FILE_MISSING_NAME_ERROR = 117,
		TERMINAL_FILE_TOO_LARGE_ERROR = 118,
		TERMINAL_CLS_INVALID_CARD_TYPE = 119,
		TERMINAL_CLS_INVALID_KEY = 120,
		TERMINAL_SEC_DEFAULT_PASSWORD = 121,
		TERMINAL_JC_INVALID_LIST_DATA_ERROR = 122,
		TERMINAL_JC_LIST_ARRAY_FULL_ERROR = 123,
		TERMINAL_JC_INVALID_LIST_ARRAY_SIZE_ERROR = 124,
		TERMINAL_JC_CHECK_VALIDATION_ERROR = 125,
		TERMINAL_CFG_INVALID_ARRAY_SIZE_ERROR = 126,
		TERMINAL_CFG_INVALID_IP_ERROR = 127,
		TERMINAL_SCHEDULE_INVALID_INDEX_ERROR = 128,
		TERMINAL_PASSWORD_OPERATION_ERROR = 129,
		TERMINAL_ETHERNET_CFG_ERROR = 130,
		TERMINAL_ETHERNET_CFG_NOT_FOUND_ERROR = 131,
		TERMINAL_WIFI_MODULE_NOT_CONNECTED_ERROR = 132,
		TERMINAL_LICENCE_NOT_FOUND_ERROR = 133,
		TERMINAL_SD_CARD_NOT_FOUND_ERROR = 134,
		/// <summary>
		/// 135 is currently the highest value. A status above it comes from no member here and
		/// should be handled as unknown, not cast and displayed as if it were a named code.
		/// </summary>
		TERMINAL_GENERIC_ERROR = 135
	}
	/// <summary>   This enumeration list   the available number of bit used in the serial communication 
	/// with a specific Ralsalio terminal.
	/// </summary>
	/// <remarks>
	/// 	<para> <c>StopBits</c> enumeration value is used to fill the  <see cref = "T:Ralsalio.ValsaRen.Maci.SerialInterface" flattenTopics = "true">SerialInterface</see> object structure when user sends a  <see cref = "T:Ralsalio.ValsaRen.Maci.SetSerialInterface" />   command.</para>
	/// </remarks>
	[Guid("CF83B66C-8833-4bcf-98D9-5100B0FC837C")]
	[ComVisible(true)]
	public enum StopBits
	{
		/// <summary>
		/// There is no member for 0. STOP_BITS_NOT_SET is -1 so that it can never be taken for a
		/// real count, and the other members equal the number of stop bits, so casting to int gives
		/// the count directly.
		/// </summary>
		STOP_BITS_NOT_SET = - 1,
		STOP_BITS_1 = 1,
		STOP_BITS_2 = 2
	}
	/// <summary>    This enumeration list each available Ralsalio terminal class.
	/// </summary>
	/// <remarks>
	/// 	<para><c>TerminalClass</c> enumeration value is used in 
	/// the 
	/// </para>
	/// 	<para> <see cref = "P:Ralsalio.ValsaRen.Maci.IGetTerminalInformationsResult.terminalClass" /> 
	/// property    of 
	/// 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.GetTerminalInformations">GetTerminalInformations</see>  
	/// sub-command result 
	/// to give us the real  used Ralsalio terminal class.
	/// </para>
	/// </remarks>
	[Guid("DB19510E-5F99-4CCF-B20C-8AABBB6A3169")]
	[ComVisible(true)]
	public enum TerminalClass
	{
		/// <summary>
		/// 0 is the default for an unset or unrecognised class. Only 1 and 2 name real classes, so
		/// check for 0 before treating a value as a real class.
		/// </summary>
		UNKNOWN_TERMINAL_CLASS = 0,
		MA2G_CLASS = 1,
		MA5G_CLASS = 2
	}
	/// <summary>    This enumeration list all reachable peripherals of a MA terminal.
	/// </summary>
	/// <remarks>
	/// 	<para>
	/// <c>TerminalPeripheral</c> enumeration value is used in 
	/// the 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.GetTerminalInformations">GetTerminalInformations</see>  
	/// sub-command result 
	/// to tell us what are the reachable peripherals of the connected terminal.
	///    </para>
	/// </remarks>
	[Guid("6D9385AC-5441-4ce4-B03E-C700F9026BFA")]
	[ComVisible(true)]
	public enum TerminalPeripheral
	{
		/// <summary>
		/// The observed 
		/// peripheral is unknown.
		/// </summary>
		PERIPH_UNKNOWN = - 1,
		/// <summary>
		/// The Ralsalio 
		/// terminal has a screen 
		/// </summary>
		PERIPH_SCREEN = 0,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a touchless keyboard or a keyboard button 
		/// </summary>
		PERIPH_KEYBOARD = 1,
		/// <summary>
		/// The Ralsalio  terminal 
		/// has a RC531 module 
		/// </summary>
		PERIPH_RC531 = 2,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a LED 
		/// </summary>
		PERIPH_LED = 3,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a relay  
		/// </summary>
		PERIPH_RELAY = 4,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a wiegand output port 
		/// </summary>
		PERIPH_WIEGAND_OUT = 5,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a data and clock output port 
		/// </summary>
		PERIPH_DATACLK_OUT = 6,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a rs485 output port 
		/// </summary>
		PERIPH_RS485_OUT = 7,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a rs422 output port 
		/// </summary>
		PERIPH_RS422_OUT = 8,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an Anti-theft product 
		/// </summary>
		PERIPH_TAMPER_SWITCH = 9,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a LED input 
		/// </summary>
		PERIPH_LEDIN = 10,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a LED  output 
		/// </summary>
		PERIPH_LEDOUT = 11,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a wiegand input port 
		/// </summary>
		PERIPH_WIEGAND_IN = 12,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a data and clock input port 
		/// </summary>
		PERIPH_DATACLK_IN = 13,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a rs422 input port 
		/// </summary>
		PERIPH_RS422_IN = 14,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an Ethernet access 
		/// </summary>
		PERIPH_ETHERNET = 15,
		/// <summary>
		/// The Ralsalio  terminal
		/// has an USB Host product  (USB Master) 
		/// </summary>
		PERIPH_USB_HOST = 16,
		/// <summary>
		/// The Ralsalio terminal
		/// has an USB Slave product (USB Client) 
		/// </summary>
		PERIPH_USB_SLAVE = 17,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an CBI sensor 
		/// </summary>
		PERIPH_SENSOR_CBI = 18,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an CBM sensor  
		/// </summary>
		PERIPH_SENSOR_CBM = 19,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an MSI sensor 
		/// </summary>
		PERIPH_SENSOR_MSI = 20,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an MSO sensor 
		/// </summary>
		PERIPH_SENSOR_MSO = 21,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an FFD sensor 
		/// </summary>
		PERIPH_SENSOR_FFD = 22,
		/// <summary>
		/// The Ralsalio terminal  
		/// has an FVP sensor 
		/// </summary>
		PERIPH_SENSOR_FVP = 23,
		/// <summary>
		/// The Ralsalio terminal 
		/// is based on MA2G platform  
		/// </summary>
		PERIPH_PLATFORM_MA2G = 24,
		/// <summary>
		/// The Ralsalio terminal
		/// is based on MA500 platform 
		/// </summary>
		PERIPH_PLATFORM_MA500 = 25,
		/// <summary>
		/// The Ralsalio terminal 
		/// has a camera 
		/// </summary>
		PERIPH_CAMERA = 26,
		/// <summary>
		/// The Ralsalio terminal  
		/// has a micro 
		/// </summary>
		PERIPH_MICROPHONE = 27,
		/// <summary>
		/// The Ralsalio terminal
		/// has a speaker 
		/// </summary>
		PERIPH_SPEAKER = 28,
		/// <summary>
		/// The Ralsalio terminal
		/// has a MIFARE DESFire contactless reader 
		/// </summary>
		PERIPH_CONTACTLESS_READER_MIFARE_DESFIRE = 29,
		/// <summary>
		/// The Ralsalio terminal
		/// has an ICLASS contactless reader 
		/// </summary>
		PERIPH_CONTACTLESS_READER_ICLASS = 30,
		/// <summary>
		/// The Ralsalio terminal 
		/// has a PROX contactless reader  
		/// </summary>
		PERIPH_CONTACTLESS_READER_PROX = 31,
		/// <summary>
		/// The Ralsalio terminal 
		/// has a Wifi feature 
		/// </summary>
		PERIPH_WIFI = 32,
		/// <summary>
		/// The Ralsalio terminal 
		/// has a SD card 
		/// </summary>
		PERIPH_SD_CARD = 33,
		/// <summary>
		/// The Ralsalio terminal 
		/// has a
		/// GPRS feature
		/// </summary>
		PERIPH_GPRS = 34
	}
	/// <summary>    This enumeration list each available Ralsalio terminal type. 
	/// </summary>
	/// <remarks>
	/// 	<para><c>TerminalType</c> enumeration value is used in 
	/// the 
	/// </para>
	/// 	<para> <see cref = "P:Ralsalio.ValsaRen.Maci.IGetTerminalInformationsResult.terminalType" /> 
	/// property    of 
	/// 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.GetTerminalInformations">GetTerminalInformations</see> 
	/// sub-command result 
	/// to give us the real used Ralsalio terminal type.
	///  
	/// </para>
	/// </remarks>
	[Guid("B4EA2509-ED6D-4346-9C70-6E1D4626BBF5")]
	[ComVisible(true)]
	public enum TerminalType
	{
		/// <summary>
		/// Every model value equals its model number, for example MA320 = 320. MA_UNKNOWN is 0, so
		/// a default or unset field reads as unknown, not as a real model.
		/// </summary>
		MA_UNKNOWN = 0,
		/// <summary>   
		/// MA100 type. 
		/// </summary>
		MA100 = 100,
		/// <summary>   
		/// MA110 type. 
		/// </summary>
		MA110 = 110,
		/// <summary>   
		/// MA120 type. 
		/// </summary>
		MA120 = 120,
		/// <summary>   
		/// MA121 type. 
		/// </summary>
		MA121 = 121,
		/// <summary>   
		/// MA200 type. 
		/// </summary>
		MA200 = 200,
		/// <summary>   
		/// MA201 type. 
		/// </summary>
		MA201 = 201,
		/// <summary>   
		/// MA220 type. 
		/// </summary>
		MA220 = 220,
		/// <summary>   
		/// MA221 type. 
		/// </summary>
		MA221 = 221,
		/// <summary>   
		/// MA300 type. 
		/// </summary>
		MA300 = 300,
		/// <summary>   
		/// MA301   type. 
		/// </summary>
		MA301 = 301,
		/// <summary>   
		/// MA320 type. 
		/// </summary>
		MA320 = 320,
		/// <summary>   
		/// MA321 type. 
		/// </summary>
		MA321 = 321,
		/// <summary>   
		///    MA500 terminal types. 
		/// </summary>
		MA5xx = 500,
		/// <summary>   
		/// MA500 type. 
		/// </summary>
		MA500 = 500,
		/// <summary>   
		/// MA520 type. 
		/// </summary>
		MA520 = 520,
		/// <summary>   
		/// MA521 type. 
		/// </summary>
		MA521 = 521
	}
	/// <summary>   The <c>TextLogFormat</c>
	/// allows to set the textual log  format type. 
	/// </summary>
	/// <remarks>
	/// 	<para>Enumeration used to define the type of  textual log to be recorded on the terminal.</para>
	/// </remarks>
	[Guid("F525AB11-6226-4586-AA82-122CA8123D2F")]
	[ComVisible(true)]
	public enum TextLogFormat
	{
		/// <summary>
		/// Text
		/// log format compatible with MA2G terminal
		/// </summary>
		TEXT_LOG_FORMAT_V1 = 0,
		/// <summary>
		/// The Ralsalio    textual  log format  compatible with other Ralsalio terminal
		/// </summary>
		TEXT_LOG_FORMAT_V2 = 1
	}
	/// <summary>    The time display format defines the terminals behavior towards displaying 
	/// the current time. </summary>
	/// <remarks>
	/// 	<para>
	/// 	<c>TimeDisplayFormat</c>
	/// enumeration value is used by the 
	/// </para>
	/// 	<para><see cref = "T:Ralsalio.ValsaRen.Maci.DeviceConfiguration" flattenTopics = "true">DeviceConfiguration</see> 
	/// structure object   
	/// to get the 
	/// time display format  
	/// configured on the observed Ralsalio terminal.
	/// </para>
	/// </remarks>
	[Guid("190E66A1-3243-4724-BC05-DED1AF7BF41A")]
	[ComVisible(true)]
	public enum TimeDisplayFormat
	{
		/// <summary>    Displays no time at all  </summary>
		NO_TIME_DISPLAY_FORMAT = 0,
		/// <summary>    Time format is HH:MM:SS </summary>
		HH_COLON_MM_COLON_SS = 1,
		/// <summary>    Time format  is HH:MM.SS    </summary>
		HH_COLON_MM_DOT_SS = 2,
		/// <summary>    Time format is only HH:MM   </summary>
		HH_COLON_MM = 3
	}
	/// <summary>   The time hour display format defines the terminals behavior towards displaying 
	/// the current time hours. </summary>
	/// <remarks>
	/// 	<para> 
	/// 	<c>TimeHourDisplayFormat</c>
	/// enumeration value is used by the 
	/// </para>
	/// 	<para><see cref = "T:Ralsalio.ValsaRen.Maci.DeviceConfiguration" flattenTopics = "true">DeviceConfiguration</see> 
	/// structure object   
	/// to get the 
	/// time hour display format  
	/// configured on the observed Ralsalio terminal.
	/// </para>
	/// </remarks>
	[Guid("A7F36C3E-5CBB-4636-9649-544D3C5548E3")]
	[ComVisible(true)]
	public enum TimeHourDisplayFormat
	{
		/// <summary>
		/// 0 means the hour is not shown, and the default value gives that behaviour. Any other
		/// value shows the hour in 12 or 24 hour form.
		/// </summary>
		NO_TIME_HOUR_DISPLAY = 0,
		/// <summary>    Time hour format  is expressed in 12 hour basis </summary>
		TIME_12_HOUR = 1,
		/// <summary>    Time hour format is expressed in 24 hour basis </summary>
		TIME_24_HOUR = 2
	}
	/// <summary>    The <c>TimeZoneType</c>
	/// provides the time zone type for configure 
	/// a real time clock. 
	/// </summary>
	/// <remarks>
	/// 	<para><c>TimeZoneType</c> enumeration is used   as input value for the property time zone type 
	/// of 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.SetDeviceConfiguration">SetDeviceConfiguration</see> 
	///    sub-command 
	/// ( <see cref = "P:Ralsalio.ValsaRen.Maci.ISetTimeZone.timeZoneType" /> ) and of 
	/// </para>
	/// 	<para> <see cref="T:Ralsalio.ValsaRen.Maci.SetTimeZone">SetTimeZone</see> 
	///   
	/// sub-command
	/// ( <see cref = "P:Ralsalio.ValsaRen.Maci.ISetTimeZone.timeZoneType" /> ).  
	/// </para>
	/// </remarks>
	[Guid("FA653F8C-D67E-454A-B9FA-9C1A9AE9E648")]
	[ComVisible(true)]
	public enum TimeZoneType
	{
		/// <summary>   
		/// Unknown time zone type. 
		/// </summary>
		UNKNOWN_TIME_ZONE_TYPE = 0,
		/// <summary>   
		/// Predefined time zone type. 
		/// </summary>
		PREDEFINED_TIME_ZONE_TYPE = 1,
		/// <summary>   
		/// Custom time zone type. 
		/// </summary>
		CUSTOM_TIME_ZONE_TYPE = 2
	}
	/// <summary>   
	/// Enumeration used in a 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.HostConfiguration">HostConfiguration</see> 
	/// structure object  
	/// to define 
	/// TCP/IP or TLS as the transport protocol used for host communication with the Ralsalio unit.
	///
	/// </summary>
	/// <remarks>
	/// 	<para><c>TransportProtocol</c> enumeration list authorized values for using  the  <see cref = "P:Ralsalio.ValsaRen.Maci.ITcpConfiguration.transportProtocol" /> property.</para>
	/// </remarks>
	[Guid("5E8D2C6F-C2F6-4649-90B0-7EA8D108202F")]
	[ComVisible(true)]
	public enum TransportProtocol
	{
		/// <summary>
		/// TCP is 0, so a default-initialised value selects plain TCP.
		/// </summary>
		TCP = 0,
		/// <summary>
		/// SSL and TLS share the value 1, so they are the same value to COM callers and in
		/// comparisons. Enum.ToString and Enum.GetName may return either name for 1, and a switch
		/// cannot have a case for both names.
		/// </summary>
		SSL = 1,
		TLS = 1
	}
	/// <summary>    The <c>UserAccessFaceAuthRuleType</c>
	/// provides the access rule type for user face authentication.
	/// </summary>
	/// <remarks>
	/// 	<para><c>UserAccessFaceAuthRuleType</c> enumeration value is used  as input value for the property face authentication rule type of 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.SetUserAccessRule">SetUserAccessRule</see> 
	///    sub-command
	/// ( <see cref = "P:Ralsalio.ValsaRen.Maci.ISetUserAccessRule.faceAuthRuleType" /> ).</para>
	/// </remarks>
	[Guid("6F91C0F1-E35A-4E64-B0B8-8B6BD7EB9685")]
	[ComVisible(true)]
	public enum UserAccessFaceAuthRuleType
	{
		/// <summary>
		/// User can not access to the system, if face authentication step is failed,
		/// photo is taken ( in log ) 
		/// </summary>
		PHOTO_TAKING = 1,
		/// <summary>
		/// User can access to the system where face authentication step failed.
		/// </summary>
		FACE_DETECTION_OPTIMAL = 2,
		/// <summary>
		/// User can not access to the system, if face authentication step is failed.
		/// </summary>
		FACE_DETECTION_MANDATORY = 3
	}
	/// <summary>    The <c>WiegandInterfaceProtocolType</c>
	/// provides the protocol type for configure the Wiegand interface.
	/// </summary>
	/// <remarks>
	/// 	<para><c>WiegandInterfaceProtocolType</c> enumeration is used   as input value for the properties protocol type
	/// of 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.SetDeviceConfiguration">SetDeviceConfiguration</see> 
	///    sub-command 
	/// ( <see cref = "P:Ralsalio.ValsaRen.Maci.ISetWiegandInterface.protocolType" /> ) and of 
	/// </para>
	/// 	<para><see cref="T:Ralsalio.ValsaRen.Maci.SetWiegandInterface">SetWiegandInterface</see> 
	///   
	/// sub-command
	/// ( <see cref = "P:Ralsalio.ValsaRen.Maci.ISetWiegandInterface.protocolType" /> ).  
	/// </para>
	/// </remarks>
	[Guid("CAEC680B-AAA0-4316-8696-AA50E350F89E")]
	[ComVisible(true)]
	public enum WiegandInterfaceProtocolType
	{
		/// <summary>
		/// Unlike most enumerations here, the unknown member is 2, not 0. A default-initialised
		/// value therefore means the Wiegand protocol, not "unknown", so leaving the field unset
		/// still selects a protocol.
		/// </summary>
		WIEGAND_PROTOCOL_TYPE = 0,
		CLOCK_AND_DATA_PROTOCOL_TYPE = 1,
		UNKNOWN_PROTOCOL_TYPE = 2
	}
	/// <summary>   
	/// Enumeration used in a 
	/// <see cref="T:Ralsalio.ValsaRen.Maci.WifiConfiguration">WifiConfiguration</see> 
	///  structure object  
	/// to define the wifi encryption used to connect with wifi access point.
	/// </summary>
	/// <remarks>
	/// 	<para><c>WifiEncryptionType</c> enumeration values is used in the property 
	/// <see cref = "P:Ralsalio.ValsaRen.Maci.IWifiInformationsResult.wifiEncryptionType" /> 
	/// 
	/// of the structure object <see cref="T:Ralsalio.ValsaRen.Maci.WifiConfiguration">WifiConfiguration</see>.
	/// </para>
	/// 	<para>   Required if wifi encryption is activated in wifi access point.
	/// </para>
	/// </remarks>
	[Guid("41003397-9A9D-43C9-9D2D-0FA7857B6E62")]
	[ComVisible(true)]
	public enum WifiEncryptionType
	{
		/// <summary>   
		/// Value by default. 
		/// </summary>
		NO_WIFI_ENCRYPTION_TYPE = 0,
		/// <summary>
		/// These values reach the terminal unchanged, so keep them fixed. With
		/// NO_WIFI_ENCRYPTION_TYPE at 0, a default value means no encryption, and a network that
		/// uses encryption needs one of the values 1 to 3 set explicitly.
		/// </summary>
		WEP = 1,
		/// <summary>
		/// WPA_PSK (2) and WPA2_PSK (3) are separate values. Both are pre-shared-key modes, but the
		/// terminal tells them apart by the number.
		/// </summary>
		WPA_PSK = 2,
		WPA2_PSK = 3
	}
}
