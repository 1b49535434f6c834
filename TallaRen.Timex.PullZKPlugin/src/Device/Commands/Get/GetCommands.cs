/*
 * Legacy read commands, each run over the PullSDK session that Device keeps for the command's
 * address. The parameter commands share one path: their fixed list of names is read in a single
 * call, each value is written into the shared device info's Parameters, and the answer is those
 * pairs as UTF-8 text. ThrowIfNecessary therefore fails only when the panel returned no pair at
 * all. The user commands read two columns of the user table and keep the PINs in Users.
 */
using System.Linq;
using System.Text;
using TallaRen.Timex.PullZKPlugin.Sdk;

namespace TallaRen.Timex.PullZKPlugin.Device.Commands.Get
{
    /// <summary>
    /// Reads a group of the panel's parameters into the device info.
    /// </summary>
    internal abstract class GetParamsCommand : CommandBase
    {
        private readonly ST_VR041EM deviceInfo;
        private readonly string[] names;

        protected GetParamsCommand(string ip, int port, ST_VR041EM deviceInfo, params string[] names)
            : base(ip, port)
        {
            this.deviceInfo = deviceInfo;
            this.names = names;
        }

        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            // One GetDeviceParam call covers all names; a name the panel leaves out of its answer
            // is absent here, and the value Parameters held for it before stays.
            var values = ReadParameters(sdk, handle, this.names);
            values.ToList().ForEach(item => this.deviceInfo.Parameters[item.Key] = item.Value);
            // Example: LockCount=4 and ReaderCount=2 give the bytes of
            // "LockCount=4,ReaderCount=2"; with no values the answer is empty.
            return Encoding.UTF8.GetBytes(string.Join(",", values.Select(item => $"{item.Key}={item.Value}")));
        }
    }

    /// <summary>
    /// The panel's model, serial number, firmware and counts of doors, readers, inputs and outputs,
    /// which become the limits of the device info.
    /// </summary>
    internal sealed class GetDeviceInfoCommand : GetParamsCommand
    {
        public GetDeviceInfoCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, "~DeviceName", "~SerialNumber", "FirmVer", "LockCount", "ReaderCount", "AuxInCount", "AuxOutCount")
        {
            this.DeviceInfo = deviceInfo;
        }

        private ST_VR041EM DeviceInfo { get; }

        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            var answer = base.Execute(sdk, handle);
            // ApplyPanelCounts runs after the base read, so the counts it uses are already in
            // Parameters.
            this.DeviceInfo.ApplyPanelCounts();
            return answer;
        }
    }

    internal sealed class GetSYSParamCommand : GetParamsCommand
    {
        /// <summary>
        /// The name lists come from ST_VR041EM, and each subclass only picks which list is read.
        /// </summary>
        public GetSYSParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.SysParams) { }
    }

    internal sealed class GetTimeParamCommand : GetParamsCommand
    {
        public GetTimeParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.TimeParams) { }
    }

    internal sealed class GetTimezoneParamCommand : GetParamsCommand
    {
        public GetTimezoneParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.TimezoneParams) { }
    }

    internal sealed class GetPINParamCommand : GetParamsCommand
    {
        public GetPINParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.PinParams) { }
    }

    internal sealed class GetNetworkParamCommand : GetParamsCommand
    {
        public GetNetworkParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.NetParams) { }
    }

    internal sealed class GetWebSrvParamCommand : GetParamsCommand
    {
        public GetWebSrvParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.WebSrvParams) { }
    }

    internal sealed class GetFTPParamCommand : GetParamsCommand
    {
        public GetFTPParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.FtpParams) { }
    }

    internal sealed class GetSNTPParamCommand : GetParamsCommand
    {
        public GetSNTPParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.SntpParams) { }
    }

    internal sealed class GetFingerParamCommand : GetParamsCommand
    {
        public GetFingerParamCommand(string ip, int port, ST_VR041EM deviceInfo)
            : base(ip, port, deviceInfo, ST_VR041EM.FingerParams) { }
    }

    /// <summary>
    /// The PINs of the panel's users (Users), or of its administrators only.
    /// </summary>
    internal class GetAllDevicesUsersCommand : CommandBase
    {
        /// <summary>
        /// True only through GetAllDevicesAdminsCommand, which is the caller of the protected
        /// constructor.
        /// </summary>
        private readonly bool adminsOnly;

        public GetAllDevicesUsersCommand(string ip, int port)
            : this(ip, port, false)
        {
        }

        protected GetAllDevicesUsersCommand(string ip, int port, bool adminsOnly)
            : base(ip, port)
        {
            this.adminsOnly = adminsOnly;
        }

        public string[] Users { get; private set; }

        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            // Only the Pin and SuperAuthorize columns are asked for, into a buffer of 4 MiB.
            var result = sdk.GetDeviceData(handle, 4 * 1024 * 1024, "user", "Pin\tSuperAuthorize", string.Empty, string.Empty);
            SdkCommon.CheckRet(result.QueryResult);
            // The text is a header line, which is skipped, then one CSV row per user. Example:
            // "Pin,SuperAuthorize\r\n1,0\r\n2,14" gives Users ["1","2"]. The admin variant gives
            // only ["2"], since it drops rows whose second field is missing, empty or "0".
            this.Users = Encoding.UTF8.GetString(result.Buffer).TrimEnd('\0').Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)
                .Skip(1).Select(line => line.Split(','))
                .Where(values => !this.adminsOnly || (values.Length > 1 && values[1] != "0" && values[1] != string.Empty))
                .Select(values => values[0]).ToArray();
            // The answer is the raw buffer as the SDK filled it, not the parsed PINs.
            return result.Buffer;
        }
    }

    internal sealed class GetAllDevicesAdminsCommand : GetAllDevicesUsersCommand
    {
        public GetAllDevicesAdminsCommand(string ip, int port)
            : base(ip, port, true)
        {
        }
    }
}
