/*
 * Drives one panel through a PullSDK instance taken from SdkPool. Open connects over UDP, TCP or
 * RS485 and registers the device in a static address map, which the legacy commands reach through
 * GetSession; Close disconnects and returns the SDK to the pool. Parameter getters and setters go
 * through GetParameter and SetParameter, which either call the panel at once or, between a Start
 * and a Run of a batch, queue the request so that Run sends twenty names per call. Tables are read
 * as CSV text with a header line and written as tab-separated Field=value rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using MoreLinq;
using TallaRen.Timex.PullZKPlugin.Sdk;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPOExt;
using VeinTemplate = TallaRen.Timex.PullZKPlugin.Sdk.TemplateComparer.VeinTemplate;

namespace TallaRen.Timex.PullZKPlugin.Device
{
    /// <summary>
    /// The panel through the PullSDK: a connection from the worker pool, the panel's parameters
    /// (read and written one at a time, or queued in a batch and sent together), its tables and its
    /// control operations. Table rows travel as "Field=value" pairs split by tabs, rows by CR LF.
    /// </summary>
    internal partial class Device
    {
        /// <summary>
        /// Room for a whole table answer, 4 MiB.
        /// </summary>
        private const int BufferSize = 4 * 1024 * 1024;
        /// <summary>
        /// Names per call in a batch run; 45 queued names take three calls of 20, 20 and 5.
        /// </summary>
        private const int ParamsPerCall = 20;
        /// <summary>
        /// Number of Connect attempts ReconnectWithAttempts makes before the last DeviceException
        /// is let through.
        /// </summary>
        private const int ReconnectAttempts = 10;
        /// <summary>
        /// ControlDevice operation codes used by the control methods below.
        /// </summary>
        private const int ControlOutput = 1;
        private const int ControlCancelAlarm = 2;
        private const int ControlRestart = 3;
        private const int ControlNormalOpenState = 4;

        /// <summary>
        /// Open sessions by "ip:port", for the commands of the legacy command API, which name the
        /// panel by its address.
        /// </summary>
        private static readonly Dictionary<string, Device> Sessions = new Dictionary<string, Device>();

        /// <summary>
        /// These are null and 0 while closed. Open sets both and Close resets both, and handle &gt;
        /// 0 is the test for an open connection throughout.
        /// </summary>
        private IPullSdk sdk;
        private int handle;
        /// <summary>
        /// Non-null only between StartBatchParamsGetter and the run or end of that batch; while it
        /// is set, GetParameter queues instead of reading.
        /// </summary>
        private Dictionary<string, Action<string>> batchGetters;
        /// <summary>
        /// The same for setters: queued "name=value" items, in call order, duplicates included.
        /// </summary>
        private List<string> batchSetters;

        /// <summary>
        /// Checked before each batch call, and used for the pauses between reconnect attempts; when
        /// it is null there is no such check.
        /// </summary>
        public ICanceler Canceler { private get; set; }

        /// <summary>
        /// Each count is one GetDeviceDataCount call on the named table.
        /// </summary>
        public int RecordsCount => this.Count("transaction");

        public int UsersCount => this.Count("user");

        public int VeinsCount => this.Count("fvtemplate");

        #region Connection

        private void ConnectUDP()
        {
            this.Open("UDP");
        }

        private void ConnectSocket()
        {
            // Any connection type other than Rs485 goes over TCP.
            this.Open(this.connectionType == EConnectionType.Rs485 ? "RS485" : "TCP");
        }

        private void Open(string protocol)
        {
            // Closing first hands any SDK the device still holds back to the pool before a new one
            // is taken.
            this.Close();
            var serial = protocol == "RS485";
            // Serial links take the pool's Usb kind of SDK and network links the Net kind, both
            // created with the port.
            this.sdk = SdkPool.Instance.Create(serial ? DeviceConnectionType.Usb : DeviceConnectionType.Net, this.port);
            // Example over TCP:
            // "protocol=TCP,ipaddress=<ip>,port=<port>,timeout=4000,passwd=<password>". RS485
            // names the COM port, baud rate and device ID instead of the address.
            var parameters = serial
                ? $"protocol=RS485,port=COM{this.ComPort},baudrate={(int)this.Rate}bps,deviceid={this.DeviceID},timeout=4000,passwd={this.ConnectionPassword}"
                : $"protocol={protocol},ipaddress={this.ip},port={this.port},timeout=4000,passwd={this.ConnectionPassword}";
            var connected = this.sdk.Connect(parameters);
            // Connect returns a positive handle on success; zero or less is a failure.
            if (connected <= 0)
            {
                // The error is read before Close resets the SDK. A last error that is not negative
                // is replaced by -2, so DeviceException always gets a negative code.
                var error = this.sdk.PullLastError();
                this.Close();
                throw new DeviceException(error < 0 ? error : -2);
            }

            this.handle = connected;
            lock (Sessions)
            {
                // A later Open for the same address replaces the entry; the key is ip:port even
                // for an RS485 link.
                Sessions[$"{this.ip}:{this.port}"] = this;
            }
        }

        private void Close()
        {
            // There is nothing to release when the device was never opened or is already closed,
            // so a second Close does nothing.
            if (this.sdk == null)
            {
                return;
            }

            if (this.handle > 0)
            {
                this.sdk.Disconnect(this.handle);
            }

            // The Sessions entry stays in place, but with handle 0 GetSession refuses it.
            SdkPool.Instance.Teardown(this.sdk);
            this.sdk = null;
            this.handle = 0;
        }

        /// <summary>
        /// The open session of the panel at that address, for a command of the legacy API.
        /// </summary>
        internal static Tuple<IPullSdk, int> GetSession(string ip, int port)
        {
            lock (Sessions)
            {
                Device device;
                // An unknown address and a closed device (handle 0 after Close) both give
                // DeviceException(-1).
                if (!Sessions.TryGetValue($"{ip}:{port}", out device) || device.handle <= 0)
                {
                    throw new DeviceException(-1);
                }

                return Tuple.Create(device.sdk, device.handle);
            }
        }

        /// <summary>
        /// Connects when there is no connection yet, or when the panel no longer answers on it.
        /// </summary>
        public void CheckConnect()
        {
            // The handle test comes first, so a closed device, whose sdk is null, never reaches
            // the probe. A read of ~SerialNumber with a non-negative result counts as alive; a
            // negative one leads to Connect.
            if (this.handle > 0 && this.sdk.GetDeviceParam(this.handle, 256, "~SerialNumber").QueryResult >= 0)
            {
                return;
            }

            this.Connect();
        }

        /// <summary>
        /// Connects again after the panel restarted, a second apart, until it answers.
        /// </summary>
        public void ReconnectWithAttempts()
        {
            // Connect is called up to ReconnectAttempts times. The filter catches DeviceException
            // only on attempts 1 to 9, so the tenth failure propagates, and so does any other
            // exception on any attempt.
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    this.Connect();
                    return;
                }
                catch (DeviceException) when (attempt < ReconnectAttempts)
                {
                    // With a Canceler the pause is handed to its
                    // ThrowIfCancellationRequested(1000); only without one does the thread sleep
                    // for a second itself.
                    this.Canceler?.ThrowIfCancellationRequested(1000);
                    if (this.Canceler == null)
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
        }

        #endregion

        #region Control

        public void Reboot()
        {
            this.Control(ControlRestart, 0, 0, 0, 0);
            // After the restart command the session is closed here. ReconnectWithAttempts is the
            // way back to the panel once it is up.
            this.Close();
        }

        public void ClearAlarms()
        {
            this.Control(ControlCancelAlarm, 0, 0, 0, 0);
        }

        /// <summary>
        /// Opens the door's lock for that many seconds: 0 closes it, 255 keeps it open.
        /// </summary>
        public void OpenDoor(int door, int seconds)
        {
            // The second argument is 1 here and 2 in TurnOffOutput; the third is the duration in
            // seconds.
            this.Control(ControlOutput, door, 1, seconds, 0);
        }

        public void TurnOffOutput(int output)
        {
            // This is the same operation as OpenDoor, with the second argument 2 and a zero
            // duration.
            this.Control(ControlOutput, output, 2, 0, 0);
        }

        public void EnableNormalOpenState(int door)
        {
            // The second argument is 1 to enable the normal open state and 0 to disable it.
            this.Control(ControlNormalOpenState, door, 1, 0, 0);
        }

        public void DisableNormalOpenState(int door)
        {
            this.Control(ControlNormalOpenState, door, 0, 0, 0);
        }

        public void UpdateFirmware(byte[] firmware)
        {
            // The firmware goes to the panel as the file emfw.cfg in one SetDeviceFileData call.
            SdkCommon.CheckRet(this.sdk.SetDeviceFileData(this.handle, "emfw.cfg", firmware, string.Empty));
        }

        public void SetDateTime(DateTime time)
        {
            // The value is queued like any other parameter when a setter batch is open; EncodeTime
            // gives the number.
            this.SetParameter("DateTime", EncodeTime(time).ToString());
        }

        private void Control(int operation, int param1, int param2, int param3, int param4)
        {
            // Every control operation ends here, so each one's return code goes through CheckRet.
            SdkCommon.CheckRet(this.sdk.ControlDevice(this.handle, operation, param1, param2, param3, param4, string.Empty));
        }

        #endregion

        #region Parameters

        public void StartBatchParamsGetter(ICanceler canceler)
        {
            // Both Start methods replace the Canceler, and the new one stays in use after the
            // batch as well.
            this.Canceler = canceler;
            this.batchGetters = new Dictionary<string, Action<string>>();
        }

        /// <summary>
        /// Reads the queued parameters, a few per call, and hands each value to its getter.
        /// </summary>
        public void RunBatchParamsGetter()
        {
            // Run needs a Start before it, or the queue is null and the loop fails. The queue is
            // taken and cleared before any call, so getters run during the batch, and any
            // GetParameter after it, read at once instead of queueing.
            var getters = this.batchGetters;
            this.batchGetters = null;
            foreach (var batch in getters.Keys.ToList().Batch(ParamsPerCall))
            {
                this.Canceler?.ThrowIfCancellationRequested();
                var values = this.ReadParameters(batch);
                // Each value is looked up by its name, so a name missing from the panel's answer
                // throws KeyNotFoundException and stops the rest of the batch.
                batch.ForEach(name => getters[name](values[name]));
            }
        }

        public void EndBatchParamsGetter()
        {
            // Discards any queued getters unread; after a Run there is nothing left to clear.
            this.batchGetters = null;
        }

        public void StartBatchParamsSetter(ICanceler canceler)
        {
            this.Canceler = canceler;
            this.batchSetters = new List<string>();
        }

        public void RunBatchParamsSetter()
        {
            // Items go in the order they were queued, twenty per call joined by commas, for
            // example "VoiceOn=1,Volume=5".
            var setters = this.batchSetters;
            this.batchSetters = null;
            foreach (var batch in setters.Batch(ParamsPerCall))
            {
                this.Canceler?.ThrowIfCancellationRequested();
                // If CheckRet throws, the loop stops and the batches already sent stay on the
                // panel.
                SdkCommon.CheckRet(this.sdk.SetDeviceParam(this.handle, string.Join(",", batch)));
            }
        }

        public void EndBatchParamsSetter()
        {
            this.batchSetters = null;
        }

        private Dictionary<string, string> ReadParameters(IEnumerable<string> names)
        {
            return ReadParameters(this.sdk, this.handle, names);
        }

        /// <summary>
        /// The values of the named parameters of the panel of a connection.
        /// </summary>
        internal static Dictionary<string, string> ReadParameters(IPullSdk sdk, int handle, IEnumerable<string> names)
        {
            // One call for all names, with up to 64 KiB of answer.
            var result = sdk.GetDeviceParam(handle, 64 * 1024, string.Join(",", names));
            SdkCommon.CheckRet(result.QueryResult);
            // The answer is comma-separated name=value pairs, each split at its first '=' only; an
            // item without '=' maps to an empty string. Example: "LockCount=4,ReaderCount=2" gives
            // LockCount "4" and ReaderCount "2". A name that appears twice in the answer makes
            // ToDictionary throw.
            return Encoding.UTF8.GetString(result.Buffer).TrimEnd('\0').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => item.Split(new[] { '=' }, 2))
                .ToDictionary(item => item[0], item => item.Length > 1 ? item[1] : string.Empty);
        }

        private void GetParameter(string name, Action<string> getter)
        {
            // Inside a getter batch the request is queued, and a second request for the same name
            // replaces the first getter.
            if (this.batchGetters != null)
            {
                this.batchGetters[name] = getter;
                return;
            }

            // Outside a batch the value is read at once and must be in the answer, or
            // KeyNotFoundException is thrown.
            getter(this.ReadParameters(new[] { name })[name]);
        }

        private void SetParameter(string name, string value)
        {
            var item = $"{name}={value}";
            // Inside a setter batch the pair is queued for RunBatchParamsSetter; otherwise it is
            // written now.
            if (this.batchSetters != null)
            {
                this.batchSetters.Add(item);
                return;
            }

            SdkCommon.CheckRet(this.sdk.SetDeviceParam(this.handle, item));
        }

        /// <summary>
        /// GetBool reads any non-zero number as true, so "2" is true and an unparsable value is
        /// false.
        /// </summary>
        private void GetInt(string name, Action<int> getter) => this.GetParameter(name, value => getter(ToInt(value)));

        private void GetBool(string name, Action<bool> getter) => this.GetParameter(name, value => getter(ToInt(value) != 0));

        private void SetInt(string name, int value) => this.SetParameter(name, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>
        /// Booleans are written as "1" or "0", and numbers with the invariant culture.
        /// </summary>
        private void SetBool(string name, bool value) => this.SetParameter(name, value ? "1" : "0");

        private static int ToInt(string value)
        {
            int result;
            // An empty or non-numeric value becomes 0 instead of an error.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// Each getter names one panel parameter; while a getter batch is open, the getter is
        /// called only in RunBatchParamsGetter.
        /// </summary>
        public void GetFirmwareVersion(Action<string> getter) => this.GetParameter("FirmVer", getter);
        public void GetIPAddress(Action<string> getter) => this.GetParameter("IPAddress", getter);
        public void GetGATEIPAddress(Action<string> getter) => this.GetParameter("GATEIPAddress", getter);
        public void GetNetMask(Action<string> getter) => this.GetParameter("NetMask", getter);
        public void GetDevId(Action<int> getter) => this.GetInt("DeviceID", getter);
        public void GetBaudRate(Action<int> getter) => this.GetInt("RS232BaudRate", getter);
        public void GetEnableRs232(Action<bool> getter) => this.GetBool("RS232On", getter);
        public void GetEnableRs485(Action<bool> getter) => this.GetBool("RS485On", getter);
        public void GetWatchDog(Action<bool> getter) => this.GetBool("WatchDog", getter);
        public void GetBackupTime(Action<int> getter) => this.GetInt("BackupTime", getter);
        public void GetAlgoVersion(Action<int> getter) => this.GetInt("~ZKFPVersion", getter);
        public void GetVThreshold(Action<int> getter) => this.GetInt("VThreshold", getter);
        public void GetMThreshold(Action<int> getter) => this.GetInt("MThreshold", getter);
        public void GetButtonsSound(Action<bool> getter) => this.GetBool("KeySound", getter);
        public void GetVoice(Action<bool> getter) => this.GetBool("VoiceOn", getter);
        public void GetVolume(Action<int> getter) => this.GetInt("Volume", getter);
        public void GetWIAutoMatch(Action<bool> getter) => this.GetBool("WiegandInAutoMatch", getter);
        public void GetWIFormat(Action<string> getter) => this.GetParameter("WiegandInFormat", getter);
        public void GetWIBitsCount(Action<int> getter) => this.GetInt("WiegandInBitsCount", getter);
        public void GetWIPulseInterval(Action<int> getter) => this.GetInt("WiegandInPulseInterval", getter);
        public void GetWIPulseWidth(Action<int> getter) => this.GetInt("WiegandInPulseWidth", getter);
        public void GetWIType(Action<int> getter) => this.GetInt("WiegandInType", getter);
        public void GetWOFormat(Action<string> getter) => this.GetParameter("WiegandOutFormat", getter);
        public void GetWOPulseInterval(Action<int> getter) => this.GetInt("WiegandOutPulseInterval", getter);
        public void GetWOPulseWidth(Action<int> getter) => this.GetInt("WiegandOutPulseWidth", getter);
        public void GetWOSiteCode(Action<int> getter) => this.GetInt("WiegandOutSiteCode", getter);
        public void GetWOFailedID(Action<int> getter) => this.GetInt("WiegandOutFailedID", getter);
        public void GetWOType(Action<int> getter) => this.GetInt("WiegandOutType", getter);
        /// <summary>
        /// Door parameters are named by door number; door 2, for example, reads "Door2ValidTZ".
        /// </summary>
        public void GetValidTZ(Action<int> getter, int door) => this.GetInt($"Door{door}ValidTZ", getter);
        public void GetKeepOpenTimeZone(Action<int> getter, int door) => this.GetInt($"Door{door}KeepOpenTimeZone", getter);
        public void GetDoorDrivertime(Action<int> getter, int door) => this.GetInt($"Door{door}Drivertime", getter);
        public void GetDoorCloseAndLock(Action<bool> getter, int door) => this.GetBool($"Door{door}CloseAndLock", getter);
        /// <summary>
        /// The number is cast straight to the enum, so a value the enum does not name passes
        /// through as it is.
        /// </summary>
        public void GetDoorSensorType(Action<Shared.XPO.Ext.PolojDveri> getter, int door) => this.GetInt($"Door{door}SensorType", value => getter((Shared.XPO.Ext.PolojDveri)value));
        public void GetDoorDetectortime(Action<int> getter, int door) => this.GetInt($"Door{door}Detectortime", getter);
        /// <summary>
        /// An empty value gives null rather than 0, and a non-numeric one gives 0.
        /// </summary>
        public void GetDoorForcePassWord(Action<int?> getter, int door) => this.GetParameter($"Door{door}ForcePassWord", value => getter(string.IsNullOrEmpty(value) ? (int?)null : ToInt(value)));
        public void GetDoorEmergencyCode(Action<int?> getter, int door) => this.GetParameter($"Door{door}SupperPassWord", value => getter(string.IsNullOrEmpty(value) ? (int?)null : ToInt(value)));
        public void GetDoorMultiCardOpen(Action<bool> getter, int door) => this.GetBool($"Door{door}MultiCardOpenDoor", getter);
        public void GetDoorIntertime(Action<int> getter, int door) => this.GetInt($"Door{door}Intertime", getter);
        /// <summary>
        /// TerminalTypeExt maps the panel's number to the product's identification mode.
        /// </summary>
        public void GetDoorVerifyType(Action<EIdentificationMode> getter, int door) => this.GetInt($"Door{door}VerifyType", value => getter(TerminalTypeExt.IdentificationModeFromPullZK(value)));

        /// <summary>
        /// Each setter writes one panel parameter now or queues it in an open setter batch, under
        /// the same names the getters read.
        /// </summary>
        public void SetDeviceIP(string ip, bool reconnect) => this.SetParameter("IPAddress", ip);
        public void SetGateway(string gateway) => this.SetParameter("GATEIPAddress", gateway);
        public void SetNetmask(string netmask) => this.SetParameter("NetMask", netmask);
        public void SetComPwd(string password) => this.SetParameter("ComPwd", password ?? string.Empty);
        public void SetDevID(int id) => this.SetInt("DeviceID", id);
        public void SetBaudRate(BaudRate rate) => this.SetInt("RS232BaudRate", (int)rate);
        public void SetEnableRs232(bool value) => this.SetBool("RS232On", value);
        public void SetEnableRs485(bool value) => this.SetBool("RS485On", value);
        public void SetWatchDog(bool value) => this.SetBool("WatchDog", value);
        public void SetBackupTime(int value) => this.SetInt("BackupTime", value);
        public void SetAntiPassback(int value) => this.SetInt("AntiPassback", value);
        public void SetInterLock(int value) => this.SetInt("InterLock", value);
        public void SetDoor4ToDoor2(bool value) => this.SetBool("Door4ToDoor2", value);
        /// <summary>
        /// The threshold objects are turned into the panel's numbers by their own conversion
        /// methods.
        /// </summary>
        public void SetVThreshold(TerminalThreshold value) => this.SetInt("VThreshold", value.ThresholdOneToOneToInt());
        public void SetMThreshold(TerminalThreshold value) => this.SetInt("MThreshold", value.ThresholdOneToNToInt());
        public void SetButtonsSound(bool value) => this.SetBool("KeySound", value);
        public void SetVoice(bool value) => this.SetBool("VoiceOn", value);
        public void SetVolume(int value) => this.SetInt("Volume", value);
        public void SetWIAutoMatch(bool value) => this.SetBool("WiegandInAutoMatch", value);
        public void SetWIFormat(string value) => this.SetParameter("WiegandInFormat", value ?? string.Empty);
        public void SetWIBitsCount(int value) => this.SetInt("WiegandInBitsCount", value);
        public void SetWIPulseInterval(int value) => this.SetInt("WiegandInPulseInterval", value);
        public void SetWIPulseWidth(int value) => this.SetInt("WiegandInPulseWidth", value);
        public void SetWIType(int value) => this.SetInt("WiegandInType", value);
        /// <summary>
        /// WOFormatToStr gives the format text, taking the custom Wiegand flag into account.
        /// </summary>
        public void SetWOFormat(bool customWiegand, TerminalWiegandOutputFormat format) => this.SetParameter("WiegandOutFormat", format.WOFormatToStr(customWiegand));
        public void SetWOPulseInterval(int value) => this.SetInt("WiegandOutPulseInterval", value);
        public void SetWOPulseWidth(int value) => this.SetInt("WiegandOutPulseWidth", value);
        public void SetWOSiteCode(int value) => this.SetInt("WiegandOutSiteCode", value);
        public void SetWOFailedID(int value) => this.SetInt("WiegandOutFailedID", value);
        public void SetWOType(int value) => this.SetInt("WiegandOutType", value);
        public void SetDoorValidTz(int door, int timeZone) => this.SetInt($"Door{door}ValidTZ", timeZone);
        public void SetDoorKeepOpenTimeZone(int door, int timeZone) => this.SetInt($"Door{door}KeepOpenTimeZone", timeZone);
        public void SetDoorDrivertime(int door, int seconds) => this.SetInt($"Door{door}Drivertime", seconds);
        public void SetDoorIntertime(int door, int seconds) => this.SetInt($"Door{door}Intertime", seconds);
        public void SetDoorVerifyType(int door, int verifyType) => this.SetInt($"Door{door}VerifyType", verifyType);
        public void SetDoorCloseAndLock(int door, bool value) => this.SetBool($"Door{door}CloseAndLock", value);
        public void SetDoorSensorType(int door, int sensorType) => this.SetInt($"Door{door}SensorType", sensorType);
        public void SetDoorDetectortime(int door, int seconds) => this.SetInt($"Door{door}Detectortime", seconds);
        /// <summary>
        /// Null is sent as an empty value.
        /// </summary>
        public void SetDoorForcePassWord(int door, int? password) => this.SetParameter($"Door{door}ForcePassWord", password?.ToString() ?? string.Empty);
        public void SetDoorEmergencyCode(int door, int? password) => this.SetParameter($"Door{door}SupperPassWord", password?.ToString() ?? string.Empty);
        public void SetFirstCardOpenDoor(int door, bool value) => this.SetBool($"Door{door}FirstCardOpenDoor", value);
        public void SetDoorMultiCardOpenDoor(int door, bool value) => this.SetBool($"Door{door}MultiCardOpenDoor", value);
        public void SetReaderIOState(int door, int state) => this.SetInt($"Reader{door}IOState", state);

        #endregion

        #region Tables

        /// <summary>
        /// The rows of a table that fit the filter, each as its fields by name.
        /// </summary>
        internal List<Dictionary<string, string>> GetRows(string table, string filter = "")
        {
            // All fields ("*") of the table, filtered by the panel, into a 4 MiB buffer.
            var result = this.sdk.GetDeviceData(this.handle, BufferSize, table, "*", filter, string.Empty);
            SdkCommon.CheckRet(result.QueryResult);
            // The first line is the header of field names, and every further line is one row.
            var lines = Encoding.UTF8.GetString(result.Buffer).TrimEnd('\0').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var fields = lines.FirstOrDefault()?.Split(',') ?? new string[0];
            // Values pair with header fields by position: missing trailing values become empty and
            // extra ones are dropped. Example: header "Pin,Cardno" with rows "1,123" and "2" gives
            // {Pin=1, Cardno=123} and {Pin=2, Cardno=""}. An empty answer gives an empty list.
            return lines.Skip(1).Select(line => line.Split(','))
                .Select(values => fields.Select((field, index) => new { field, value = index < values.Length ? values[index] : string.Empty })
                    .ToDictionary(item => item.field, item => item.value))
                .ToList();
        }

        /// <summary>
        /// Writes rows ("Field=value" split by tabs), a batch per call; a row with the key of one
        /// the table has replaces it.
        /// </summary>
        internal void SetRows(string table, IEnumerable<string> rows)
        {
            // Rows go MaxBatchCount at a time, joined by CR LF, one SetDeviceData call per batch.
            // The canceler is checked before each batch, so a cancellation leaves the earlier
            // batches on the panel.
            foreach (var batch in rows.Batch(SdkCommon.MaxBatchCount))
            {
                this.Canceler?.ThrowIfCancellationRequested();
                SdkCommon.CheckRet(this.sdk.SetDeviceData(this.handle, table, string.Join("\r\n", batch), string.Empty));
            }
        }

        /// <summary>
        /// Deletes the rows that fit the conditions ("Field=value" split by tabs, each condition
        /// one line); no condition at all deletes every row.
        /// </summary>
        internal void DeleteRows(string table, IEnumerable<string> conditions)
        {
            // Conditions are batched the same way, one per line of a DeleteDeviceData call.
            foreach (var batch in conditions.Batch(SdkCommon.MaxBatchCount))
            {
                this.Canceler?.ThrowIfCancellationRequested();
                SdkCommon.CheckRet(this.sdk.DeleteDeviceData(this.handle, table, string.Join("\r\n", batch), string.Empty));
            }
        }

        private void DeleteAll(string table)
        {
            // An empty condition in a single call; the DeleteAll... methods below use it to empty
            // a whole table.
            SdkCommon.CheckRet(this.sdk.DeleteDeviceData(this.handle, table, string.Empty, string.Empty));
        }

        private int Count(string table)
        {
            // No filter or options are given, so all rows of the table are counted; the value is
            // returned once CheckRet has seen it.
            var count = this.sdk.GetDeviceDataCount(this.handle, table, string.Empty, string.Empty);
            SdkCommon.CheckRet(count);
            return count;
        }

        public void DeleteAllUsers() => this.DeleteAll("user");
        public void DeleteAllRecords() => this.DeleteAll("transaction");
        public void DeleteAllHolidays() => this.DeleteAll("holiday");
        public void DeleteAllTimeZones() => this.DeleteAll("timezone");
        public void DeleteAllFirstCards() => this.DeleteAll("firstcard");
        public void DeleteAllMultiCards() => this.DeleteAll("multimcard");
        public void DeleteAllInOutFun() => this.DeleteAll("inoutfun");
        public void DeleteAllTemplatev10() => this.DeleteAll("templatev10");
        public void DeleteAllFVTemplates() => this.DeleteAll("fvtemplate");

        public void AddTimeZones(IEnumerable<TimeZone> timeZones)
        {
            // Each time zone becomes one row through TimeZone.ToString.
            this.SetRows("timezone", timeZones.Select(item => item.ToString()));
        }

        public List<Record> GetRecords()
        {
            // Each transaction row is indexed by field name, so a missing column throws
            // KeyNotFoundException; non-numeric values become 0 through ToInt.
            return this.GetRows("transaction").Select(row => new Record
            {
                Cardno = row["Cardno"],
                Pin = ToInt(row["Pin"]),
                Verified = ToInt(row["Verified"]),
                DoorID = ToInt(row["DoorID"]),
                EventType = ToInt(row["EventType"]),
                InOutState = ToInt(row["InOutState"]),
                Time_second = ToInt(row["Time_second"])
            }).ToList();
        }

        public void DeleteRecords(IEnumerable<Record> records)
        {
            // Rows are matched on Pin, DoorID, EventType and Time_second only, so every row
            // sharing those four values with a given record is deleted.
            this.DeleteRows("transaction", records.Select(item => $"Pin={item.Pin}\tDoorID={item.DoorID}\tEventType={item.EventType}\tTime_second={item.Time_second}"));
        }

        /// <summary>
        /// The vein template of the user's finger, or null when the panel has none.
        /// </summary>
        public string GetVeinTemplate(int pin, int finger)
        {
            // The filter asks for that pin and finger; the first matching row's Template is
            // returned, and null when no row matches.
            return this.GetRows("fvtemplate", $"Pin={pin}\tFingerID={finger}").Select(row => row["Template"]).FirstOrDefault();
        }

        #endregion

        #region Conversions

        /// <summary>
        /// The panel's time of a record, counted in seconds in a calendar of 31-day months.
        /// </summary>
        public static DateTime ConvertTime(int time)
        {
            // The counter is split into whole days and the seconds of the last day, and a year
            // counts as 372 days of twelve 31-day months. Example: 400 days gives year 2001 (400 /
            // 372 = 1), month 1 (400 % 372 = 28, 28 / 31 = 0, plus 1) and day 29 (400 % 31 = 28,
            // plus 1). The result is marked Utc.
            var seconds = time % SdkCommon.SecInDay;
            var days = time / SdkCommon.SecInDay;
            return new DateTime(2000 + days / 372, days % 372 / 31 + 1, days % 31 + 1, seconds / SdkCommon.SecInHour,
                seconds % SdkCommon.SecInHour / SdkCommon.SecInMin, seconds % SdkCommon.SecInMin, DateTimeKind.Utc);
        }

        public static int EncodeTime(DateTime time)
        {
            // Each calendar part, counted from the year 2000, is multiplied by its SdkCommon unit
            // and the parts are summed; milliseconds are dropped.
            return (time.Year - 2000) * SdkCommon.SecInYear + (time.Month - 1) * SdkCommon.SecInMonth + (time.Day - 1) * SdkCommon.SecInDay
                   + time.Hour * SdkCommon.SecInHour + time.Minute * SdkCommon.SecInMin + time.Second;
        }

        public static string ConvertVeinTemplateToString(VeinTemplate template)
        {
            // One fvtemplate row in the tab-separated Field=value form that SetRows takes.
            return $"Pin={template.EmpPin}\tFingerID={template.Index}\tFv_ID={template.TerminalIndex}\tTemplate={template.FingerTemplate}";
        }

        /// <summary>
        /// The panels that answer a search: the settings are JSON of SearchSettings (the broadcast
        /// address); each panel is its answer's fields by name (MAC, IP, SN, Device, Ver...).
        /// </summary>
        public static List<Dictionary<string, string>> SearchDevice(string searchSettings)
        {
            // A null settings string becomes "{}", and a JSON null gives a new SearchSettings, so
            // the default broadcast address applies in both cases.
            var settings = JsonConvert.DeserializeObject<SearchSettings>(searchSettings ?? "{}") ?? new SearchSettings();
            // This is a separate SDK from the pool, not a connected session, and the finally block
            // returns it whatever the search does.
            var sdk = SdkPool.Instance.Create(DeviceConnectionType.Usb);
            try
            {
                var result = sdk.SearchDevice("UDP", settings.Address, 64 * 1024);
                SdkCommon.CheckRet(result.QueryResult);
                // Each answer line is one panel as comma-separated key=value pairs, each split at
                // its first '='; "MAC=...,IP=..." becomes a dictionary with the keys MAC and IP.
                return Encoding.UTF8.GetString(result.Buffer).TrimEnd('\0').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split(',').Select(item => item.Split(new[] { '=' }, 2))
                        .ToDictionary(item => item[0], item => item.Length > 1 ? item[1] : string.Empty))
                    .ToList();
            }
            finally
            {
                SdkPool.Instance.Teardown(sdk);
            }
        }

        #endregion

        /// <summary>
        /// Where a search looks for panels.
        /// </summary>
        internal sealed class SearchSettings : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// The default is the limited broadcast address.
            /// </summary>
            private string address = "255.255.255.255";

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            public string Address
            {
                get
                {
                    return this.address;
                }
                set
                {
                    this.address = value;
                    // Raised on every set, even when the value does not change.
                    this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.Address)));
                }
            }
        }

        /// <summary>
        /// A row of the panel's event log.
        /// </summary>
        internal sealed class Record
        {
            public string Cardno { get; set; }
            public int Pin { get; set; }
            public int Verified { get; set; }
            public int DoorID { get; set; }
            public int EventType { get; set; }
            public int InOutState { get; set; }
            /// <summary>
            /// The panel's time counter of the event, as ConvertTime reads it.
            /// </summary>
            public int Time_second { get; set; }
        }

        /// <summary>
        /// A user of the panel; the vein templates are what the last upload left on it.
        /// </summary>
        internal sealed class User
        {
            public int Pin { get; set; }
            public ulong CardNo { get; set; }
            public int Password { get; set; } = -1;
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public string ShortFio { get; set; }
            public int Privilege { get; set; }
            public List<VeinTemplate> VeinsTemplates { get; set; } = new List<VeinTemplate>();
        }

        /// <summary>
        /// A user's right to pass the doors of a mask (door 1 = 1, door 2 = 2, door 3 = 4...) in a
        /// time zone; equal when all three are.
        /// </summary>
        internal sealed class Userauthorize
        {
            public int Pin { get; set; }
            public int AuthorizeTimezoneId { get; set; }
            public int AuthorizeDoorId { get; set; }

            public override bool Equals(object obj)
            {
                var other = obj as Userauthorize;
                // Equal only to another Userauthorize whose three fields all match; GetHashCode
                // combines the same three fields.
                return other != null && other.Pin == this.Pin && other.AuthorizeTimezoneId == this.AuthorizeTimezoneId && other.AuthorizeDoorId == this.AuthorizeDoorId;
            }

            public override int GetHashCode()
            {
                // Multiply and xor over the three fields. Example with Pin 5, time zone 1 and door
                // mask 3: (5 * 397) ^ 1 = 1984, then (1984 * 397) ^ 3 = 787651.
                return (((this.Pin * 397) ^ this.AuthorizeTimezoneId) * 397) ^ this.AuthorizeDoorId;
            }

            public override string ToString()
            {
                // A row in the tab-separated Field=value form that SetRows and DeleteRows take.
                return $"Pin={this.Pin}\tAuthorizeTimezoneId={this.AuthorizeTimezoneId}\tAuthorizeDoorId={this.AuthorizeDoorId}";
            }
        }

        /// <summary>
        /// A time zone of the panel: an interval for each day type (Sunday to Saturday, holiday);
        /// as a row each is hhmm of the start in the high half and hhmm of the end in the low.
        /// </summary>
        internal sealed class TimeZone
        {
            /// <summary>
            /// There are eight day types, so Starts and Ends need at least eight entries each for
            /// ToString.
            /// </summary>
            private static readonly string[] Days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Hol1" };

            public int ID { get; set; }
            public TimeSpan[] Starts { get; set; } = new TimeSpan[Days.Length];
            public TimeSpan[] Ends { get; set; } = new TimeSpan[Days.Length];

            public override string ToString()
            {
                // Only Hours and Minutes count, so seconds are dropped and a 24-hour TimeSpan
                // encodes as 0000. Example: 08:30 to 17:00 gives (830 << 16) + 1700 = 54394880 +
                // 1700 = 54396580.
                return $"TimezoneId={this.ID}\t" + string.Join("\t", Days.Select((day, index) =>
                    $"{day}Time1={((this.Starts[index].Hours * 100 + this.Starts[index].Minutes) << 16) + this.Ends[index].Hours * 100 + this.Ends[index].Minutes}"));
            }
        }
    }
}
