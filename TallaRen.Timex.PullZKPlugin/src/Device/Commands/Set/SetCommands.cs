/*
 * Legacy write and control commands, each run over the PullSDK session Device keeps for the
 * command's address. The parameter commands take the names of one ST_VR041EM group and send the
 * values the properties hold for them in one SetDeviceParam call. They copy those values into the
 * device info only after the return code went through CheckRet. The clock, reboot and relay
 * commands make one SDK call each, and the commands derived from UnsupportedCommand throw when
 * run.
 */
using System;
using System.Linq;
using TallaRen.Timex.PullZKPlugin.Sdk;

namespace TallaRen.Timex.PullZKPlugin.Device.Commands.Set
{
    /// <summary>
    /// Writes a group of parameters that the properties hold to the panel, and keeps them in the
    /// device info.
    /// </summary>
    internal abstract class SetParamsCommand : CommandBase
    {
        private readonly ST_VR041EM properties;
        private readonly ST_VR041EM deviceInfo;
        private readonly string[] names;

        protected SetParamsCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo, params string[] names)
            : base(ip, port)
        {
            this.properties = properties;
            this.deviceInfo = deviceInfo;
            this.names = names;
        }

        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            // Only names present in properties.Parameters are sent, each with its value from
            // there.
            var values = this.names.Where(this.properties.Parameters.ContainsKey).ToDictionary(item => item, item => this.properties.Parameters[item]);
            if (values.Count == 0)
            {
                // Nothing is sent and the device info stays as it was; ThrowIfNecessary reads this
                // empty array as no answer.
                return new byte[0];
            }

            // All pairs go in one call, for example "Door1Drivertime=5,Door1Intertime=0". Answer
            // hands the return code to CheckRet first, so an exception there skips the update of
            // the device info below.
            var answer = Answer(sdk.SetDeviceParam(handle, string.Join(",", values.Select(item => $"{item.Key}={item.Value}"))));
            values.ToList().ForEach(item => this.deviceInfo.Parameters[item.Key] = item.Value);
            return answer;
        }
    }

    internal sealed class SetSYSParamCommand : SetParamsCommand
    {
        /// <summary>
        /// Each subclass only names the ST_VR041EM group it writes.
        /// </summary>
        public SetSYSParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.SysParams) { }
    }

    internal sealed class SettDevPassowrdCommand : SetParamsCommand
    {
        /// <summary>
        /// Writes the same PinParams group as SetPINParamCommand.
        /// </summary>
        public SettDevPassowrdCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.PinParams) { }
    }

    internal sealed class SetTimezoneParamCommand : SetParamsCommand
    {
        public SetTimezoneParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.TimezoneParams) { }
    }

    internal sealed class SetNetParamCommand : SetParamsCommand
    {
        public SetNetParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.NetParams) { }
    }

    internal sealed class SetPINParamCommand : SetParamsCommand
    {
        public SetPINParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.PinParams) { }
    }

    internal sealed class SetWebSrvParamCommand : SetParamsCommand
    {
        public SetWebSrvParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.WebSrvParams) { }
    }

    internal sealed class SetFTPParamCommand : SetParamsCommand
    {
        public SetFTPParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.FtpParams) { }
    }

    internal sealed class SetSNTPParamCommand : SetParamsCommand
    {
        public SetSNTPParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.SntpParams) { }
    }

    internal sealed class SetFingerParamCommand : SetParamsCommand
    {
        public SetFingerParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo)
            : base(ip, port, properties, deviceInfo, ST_VR041EM.FingerParams) { }
    }

    /// <summary>
    /// Sets the panel's clock to the given time.
    /// </summary>
    internal sealed class SetTimeParamCommand : CommandBase
    {
        private readonly ST_VR041EM deviceInfo;
        private readonly DateTime time;

        public SetTimeParamCommand(string ip, int port, ST_VR041EM properties, ST_VR041EM deviceInfo, DateTime time)
            : base(ip, port)
        {
            this.deviceInfo = deviceInfo;
            this.time = time;
        }

        /// <summary>
        /// The clock is sent as the single DateTime parameter, encoded by Device.EncodeTime, and
        /// the same number is kept in the device info as text.
        /// </summary>
        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            var value = Device.EncodeTime(this.time).ToString();
            var answer = Answer(sdk.SetDeviceParam(handle, $"DateTime={value}"));
            this.deviceInfo.Parameters["DateTime"] = value;
            return answer;
        }
    }

    internal sealed class RebootCommand : CommandBase
    {
        public RebootCommand(string ip, int port)
            : base(ip, port)
        {
        }

        /// <summary>
        /// Operation 3 is the value of Device's ControlRestart. The session's handle is left as it
        /// is here, whereas Device.Reboot closes it.
        /// </summary>
        protected override byte[] Execute(IPullSdk sdk, int handle) => Answer(sdk.ControlDevice(handle, 3, 0, 0, 0, 0, string.Empty));
    }

    /// <summary>
    /// Switches a relay (an auxiliary output) on for its time, or off with time 0.
    /// </summary>
    internal sealed class SetRelayParamCommand : CommandBase
    {
        private readonly DeviceRelay relay;

        public SetRelayParamCommand(string ip, int port, DeviceRelay relay)
            : base(ip, port)
        {
            this.relay = relay;
        }

        /// <summary>
        /// This is the call shape of Device.TurnOffOutput (operation 1, second argument 2) with the
        /// relay's Time in place of a zero third argument.
        /// </summary>
        protected override byte[] Execute(IPullSdk sdk, int handle) =>
            Answer(sdk.ControlDevice(handle, 1, this.relay.Number, 2, this.relay.Time, 0, string.Empty));
    }

    /// <summary>
    /// A command of the panel's own protocol that the PullSDK has no counterpart for: refused.
    /// </summary>
    internal abstract class UnsupportedCommand : CommandBase
    {
        protected UnsupportedCommand(string ip, int port)
            : base(ip, port)
        {
        }

        /// <summary>
        /// ProcessData calls GetSession before this, so without an open session DeviceException
        /// comes first; in both cases ManualResult is not assigned.
        /// </summary>
        protected override byte[] Execute(IPullSdk sdk, int handle)
        {
            throw new NotSupportedException($"{this.GetType().Name}: the panel's format of this command is not known.");
        }
    }

    /// <summary>
    /// The constructor arguments of these commands are not stored; only the type name and the
    /// address reach the error message.
    /// </summary>
    internal sealed class SetECRCommand : UnsupportedCommand
    {
        public SetECRCommand(string ip, int port, ST_VR043ECR info) : base(ip, port) { }
    }

    internal sealed class SetAdminPasswordCommand : UnsupportedCommand
    {
        public SetAdminPasswordCommand(string ip, int port, string password) : base(ip, port) { }
    }

    internal sealed class EncodePasswordCommand : UnsupportedCommand
    {
        public EncodePasswordCommand(string ip, int port, string password, string key) : base(ip, port) { }
    }

    internal sealed class SetCardNumberCommand : UnsupportedCommand
    {
        public SetCardNumberCommand(string ip, int port, uint cardNumber) : base(ip, port) { }
    }
}
