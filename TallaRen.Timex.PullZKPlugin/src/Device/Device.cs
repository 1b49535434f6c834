/*
 * Drives one panel through the legacy command API. The constructor fixes the address and the kind
 * of connection, and holds one ST_VR041EM object. That object is passed to every Get*Param command
 * and, next to the new values, to every Set*Param command. Each service builds a command and runs
 * it through ProcessData, which logs and rethrows exceptions and logs the command itself when the
 * command asks for that. Most services ignore the "no data" result. The upload methods instead
 * keep counters and report progress through the upload context.
 */
using System;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.Device.Commands;
using TallaRen.Timex.PullZKPlugin.Device.Commands.Delete;
using TallaRen.Timex.PullZKPlugin.Device.Commands.Get;
using TallaRen.Timex.PullZKPlugin.Device.Commands.New;
using TallaRen.Timex.PullZKPlugin.Device.Commands.Set;
using TallaRen.Timex.PullZKPlugin.Plugin.UI;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using Newtonsoft.Json;

namespace TallaRen.Timex.PullZKPlugin.Device
{
    internal partial class Device
    {
        private readonly EConnectionType connectionType;
        private readonly string ip;
        private readonly int port;
        private readonly object sync = new object();
        private readonly UpdatesUploadContext uploadContext;
        /// <summary>
        /// Only this class can read the value back; code outside can only set it.
        /// </summary>
        public int DeviceID { private get; set; }
        private readonly int ComPort;
        private readonly BaudRate Rate;
        private readonly String ConnectionPassword;
        /// <summary>
        /// The same instance is given to each parameter command, so reads and writes share one set
        /// of named parameters.
        /// </summary>
        private readonly ST_VR041EM deviceInfo;

        /// <summary>
        /// Counters only grow for the lifetime of this instance and feed the upload progress
        /// message.
        /// </summary>
        private uint userPasswordsUploadedCount;
        /// <summary>
        /// Counts the calls to UploadIdentifier and is shown in the progress message.
        /// </summary>
        private uint userCardNumberUploaded;
        /// <summary>
        /// Counts the calls to UploadAccessGroup. Zero means the reset of user data has not been
        /// tried yet.
        /// </summary>
        private uint userDataReset;
      
        public Device(string ip, int port,int DeviceId,int ComPort, BaudRate Rate, DeviceConnectionType connectionType,string ConnectionPassword,ST_VR041EM deviceInfo)
        {
            // Upload messages and errors are reported through a context keyed by IP address.
            this.uploadContext = new UpdatesUploadContext(ip);
            this.ip = ip;
            this.port = port;
            // Net becomes Tcp and every other connection type becomes Rs485.
            this.connectionType = connectionType == DeviceConnectionType.Net ? EConnectionType.Tcp : EConnectionType.Rs485;
            DeviceID = DeviceId;
            this.ConnectionPassword = ConnectionPassword;
            this.deviceInfo = deviceInfo;
            this.ComPort = ComPort;
            this.Rate = Rate;
        }
   
   
        public void Dispose()
        {
         
        }

        /// <summary>
        /// UDP uses its own connect path; every other connection type goes through the socket path.
        /// </summary>
        public void Connect()
        {
            if (this.connectionType == EConnectionType.Udp)
            {
                ConnectUDP();
            }
            else {
                ConnectSocket();
            }
            // After connecting, all parameter groups are read in this order into the shared device
            // info.
            GetDeviceInfo();
            // Each step is a ProcessData call. An exception stops the sequence and the remaining
            // groups are not read, but an empty answer does not stop it.
            GetNetParam();
            GetSysParam();
            GetPINParam();
            GetTimeParam();
            GetTimezoneParam();
            GetWebSrvParam();
            GetFTPParam();
            GetSNTPParam();
            GetFingerParam();
        }

        #region Command Processing
        private void LogCommand(CommandBase cmd)
        {
            // ManualResult is marked JsonIgnore, so the log shows the command's address and
            // settings but not the panel's answer.
            Journal.LogEvent(JsonConvert.SerializeObject(cmd, Formatting.None));
        }

        private static void LogException(Exception ex)
        {
            Journal.LogDebug(ex.ToString());
        }

        /// <summary>
        /// The command reports a missing answer to the context before it throws. This wrapper adds
        /// the exception to the debug log and passes it on.
        /// </summary>
        private void ThrowIfNecessary(CommandBase cmd, IContext context)
        {
            try
            {
                cmd.ThrowIfNecessary(context);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true when the command produced no data; exceptions are logged and rethrown, and
        /// the command is logged either way if it asks to be.
        /// </summary>
        private bool ProcessData(ICommand cmd)
        {
            // The cast gives the finally block the concrete command to serialize.
            var cmdBase = cmd as CommandBase;
            try
            {
                return this.IsErrorCommand(cmd.ProcessData());
            }
            catch(Exception ex)
            {
                LogException(ex);

                throw;
            }
            finally
            {
                // The finally block runs whether the command returned or threw, so a command that
                // asks to be logged is logged even when it fails.
                if (cmd.ShouldBeLogged())
                {
                    LogCommand(cmdBase);
                }
            }
        }

        #endregion

        #region Receive/Send Packets
        /// <summary>
        /// Null and empty replies both count as errors.
        /// </summary>
        private bool IsErrorCommand(byte[] data)
        {
            return data == null || data.Length == 0;
        }

        #endregion

        #region Services

        public void ResetDevice()
        {
            // The result is not checked, so an empty answer to the reboot goes unreported.
            ProcessData(new RebootCommand(this.ip, this.port));
        }

        public void GetDeviceInfo()
        {

            ProcessData(new GetDeviceInfoCommand(this.ip, this.port, this.deviceInfo));
        }

        /// <summary>
        /// Returns the same object that was passed in.
        /// </summary>
        public ST_VR043ECR SetECR(ST_VR043ECR ECRInfo)
        {

            ProcessData(new SetECRCommand(this.ip, this.port, ECRInfo));
            return ECRInfo;
        }

        public void GetSysParam()
        {

            ProcessData(new GetSYSParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetTimeParam()
        {

            ProcessData(new GetTimeParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetTimezoneParam()
        {

            ProcessData(new GetTimezoneParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetPINParam()
        {
            ProcessData(new GetPINParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetNetParam()
        {

            ProcessData(new GetNetworkParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetWebSrvParam()
        {

            ProcessData(new GetWebSrvParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetFTPParam()
        {

            ProcessData(new GetFTPParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetSNTPParam()
        {

            ProcessData(new GetSNTPParamCommand(this.ip, this.port, this.deviceInfo));
        }
        public void GetFingerParam()
        {

            ProcessData(new GetFingerParamCommand(this.ip, this.port, this.deviceInfo));
        }


        public string[] GetAllUsers()
        {
            var cmd = new GetAllDevicesUsersCommand(this.ip, this.port);
            ProcessData(cmd);

            return cmd.Users;
        }

        public string[] GetAllAdmins()
        {
            var cmd = new GetAllDevicesAdminsCommand(this.ip, this.port);
            ProcessData(cmd);

            return cmd.Users;
        }
        #endregion

        #region Udp uploading
        /// <summary>
        /// Counter rises even when the command returned no data, since the ProcessData result is
        /// ignored.
        /// </summary>
        public void UploadAdminUser(AdminUserData adminUser)
        {
            // A null adminUser throws here before any command is built, so the counter does not
            // change.
            ProcessData(new SetAdminPasswordCommand(this.ip, this.port, adminUser.Password));
            this.userPasswordsUploadedCount++;
            DisplayUploadingMessage();
        }

        #endregion
        public void EncodePassword(string Password, string Key)
        {

            ProcessData(new EncodePasswordCommand(this.ip, this.port, Password, Key));
        }

        public void UploadIdentifier(uint cardNumber)
        {
            
            // As with passwords, the count rises even when the panel gave no data.
            ProcessData(new SetCardNumberCommand(this.ip, this.port, cardNumber));
            this.userCardNumberUploaded++;
            DisplayUploadingMessage();
        }

        public void SetSysParam(ST_VR041EM DeviceProperties)
        {
           
            // The command receives both the new values and the shared object read on Connect.
            ProcessData(new SetSYSParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
       
        }
        public void SetDevPassword(ST_VR041EM DeviceProperties)
        {
            ProcessData(new SettDevPassowrdCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }

        public void SetTimezoneParam(ST_VR041EM DeviceProperties)
        {
           
            ProcessData(new SetTimezoneParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }
        public void SetTimeParam(ST_VR041EM DeviceProperties, DateTime nowdeviceTime)
        {
          
            // The time to write is passed separately from the other properties.
            ProcessData(new SetTimeParamCommand(this.ip, this.port, DeviceProperties,this.deviceInfo, nowdeviceTime));
        }
        public void SetNetParam(ST_VR041EM DeviceProperties)
        {
          
            ProcessData(new SetNetParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }
        public void SetPINParam(ST_VR041EM DeviceProperties)
        {
         
            ProcessData(new SetPINParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }

        public void SetWebSrvParam(ST_VR041EM DeviceProperties)
        {
           
            ProcessData(new SetWebSrvParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }
        public void SetFTPParam(ST_VR041EM DeviceProperties)
        {
          
            ProcessData(new SetFTPParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }
        public void SetSNTPParam(ST_VR041EM DeviceProperties)
        {
         
            ProcessData(new SetSNTPParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }
        public void SetFingerParam(ST_VR041EM DeviceProperties)
        {
        
            ProcessData(new SetFingerParamCommand(this.ip, this.port, DeviceProperties, this.deviceInfo));
        }

        public void UploadAccessGroup(AccessGroupData accessGroup)
        {
            // Command object is built every call; it is sent only by the first.
            var resetDataCmd = new ResetUserDataCommand(this.ip, this.port);

            //try reset data only if not reset before (reset command has sense only once)
            if (this.userDataReset == 0)
            {
                ProcessData(resetDataCmd);
            }

            // Incremented every call, so only the first upload in this instance's life sends the
            // reset.
            this.userDataReset++;

            // Only the call that sent the reset checks its result.
            if (this.userDataReset == 1 && this.IsErrorCommand(resetDataCmd.ManualResult))
            {
                this.uploadContext.SetError("Reset user data was failed");
                // userDataReset is already 1 at this point. A later call neither retries the reset
                // nor reports this error again.
                return;
            }

            // This line is reached on every call after the first, and on the first call only if
            // the reset answered. The message repeats the current password and card counts, which
            // this method does not change.
            DisplayUploadingMessage();
        }



        public PassagePoint NewOneDoorway()
        {
            var cmd = new NewOneDoorwayCommand(this.ip, this.port);
            // The new doorway is read from the command after it has run.
            ProcessData(cmd);

            return cmd.Doorway;
        }

        public void DeleteOneDoorway(byte doorwayNumber)
        {
            // The doorway is given by its number on the panel, from 0 to 255.
            ProcessData(new DeleteOneDoorwayCommand(this.ip, this.port, doorwayNumber));
        }

        /// <summary>
        /// devTimeZone is not used; the relay is returned unchanged.
        /// </summary>
        public DeviceRelay UploadDeviceRelay(DeviceRelay deviceRelay, TimeZoneInfo devTimeZone)
        {
            ProcessData(new SetRelayParamCommand(this.ip, this.port, deviceRelay));

            return deviceRelay;
        }

        /// <summary>
        /// Called after each password or card upload and from UploadAccessGroup, so each message
        /// shows the running totals for this instance.
        /// </summary>
        private void DisplayUploadingMessage()
        {
            // Example: after 3 password and 10 card uploads, reads "user password (3) cardID
            // (10)".
            this.uploadContext.SetMessage(string.Format($"user password ({this.userPasswordsUploadedCount}) cardID ({this.userCardNumberUploaded})"));
        }
    }
}
