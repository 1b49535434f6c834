/*
 * Holds one terminal's address and an SDK proxy, and turns each SDK call that reports failure into
 * a TerminalException through Check. The connection, the user count, clearing user data, deleting
 * one user and listing users all go through Check, so a failed call never returns a default value.
 * RealTerminal shares this object's Sdk and Check for its own calls, and calls Disconnect then
 * Connect on it to reconnect after a restart.
 */
using System.Collections.Generic;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;
using zkemkeeper;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// The connection to a terminal, through the guarded SDK proxy: a call that the terminal
    /// refuses becomes a TerminalException with the SDK's last error.
    /// </summary>
    internal sealed class NativeTerminal
    {
        /// <summary>
        /// Passed as the machine number to every SDK call here, and to RealTerminal's calls through
        /// its M constant.
        /// </summary>
        public const int MachineNumber = 1;

        /// <summary>
        /// SSR_DeleteEnrollData's backup number for all data of a user.
        /// </summary>
        private const int AllUserData = 12;

        private const int UsersDataFlag = 5;

        private const int UsersCountStatus = 2;

        /// <summary>
        /// Kept so that Connect can be called again later with the same address, as
        /// RealTerminal.Restart does.
        /// </summary>
        private readonly string ip;
        private readonly int port;

        public NativeTerminal(Device1XPO terminal, StrategyFactory.OperationsWorkMode workMode, IEnumerable<string> commandsForLog)
        {
            ip = terminal.IP;
            port = terminal.Port;
            Name = terminal.Name;
            Sdk = new ZKSdkProxy(workMode, commandsForLog, null, terminal.Name);
        }

        public string Name { get; }

        public IZKEM Sdk { get; }

        public int UserCount
        {
            get
            {
                var count = 0;
                // If GetDeviceStatus fails, Check throws, so a count of 0 is returned only when
                // the terminal reports 0.
                Check(Sdk.GetDeviceStatus(MachineNumber, UsersCountStatus, ref count), "GetDeviceStatus");
                return count;
            }
        }

        public void Connect()
        {
            Check(Sdk.Connect_Net(ip, port), "Connect_Net");
        }

        public void Disconnect()
        {
            // Unlike the other calls, this one is not passed through Check, so disconnecting never
            // throws a TerminalException.
            Sdk.Disconnect();
        }

        public void Check(bool result, string operation)
        {
            if (result)
            {
                return;
            }

            // The SDK's last error is read only after a call has failed; it becomes both the
            // exception's Error and the number at the end of its message.
            var error = 0;
            Sdk.GetLastError(ref error);
            throw new TerminalException(error, string.Format("{0}: {1} failed, error {2}", Name, operation, error));
        }

        public void ClearUserData()
        {
            Check(Sdk.ClearData(MachineNumber, UsersDataFlag), "ClearData");
        }

        public void RemoveUserFromTerminal(User user)
        {
            // The SDK takes the pin as a string enroll number, so pin 42 is sent as "42".
            Check(Sdk.SSR_DeleteEnrollData(MachineNumber, user.Pin.ToString(), AllUserData), "SSR_DeleteEnrollData");
        }

        /// <summary>
        /// The users on the terminal by pin; an enroll number that is no pin is left out.
        /// </summary>
        public Dictionary<int, User> DownloadAllUsers()
        {
            // Checked before the loop, so a failed read throws instead of returning an empty
            // dictionary; the loop stops as soon as SSR_GetAllUserInfo returns false, and that
            // false is not treated as an error.
            Check(Sdk.ReadAllUserID(MachineNumber), "ReadAllUserID");
            var users = new Dictionary<int, User>();
            string enrollNumber, name, password;
            int privilege, pin;
            bool enabled;
            while (Sdk.SSR_GetAllUserInfo(MachineNumber, out enrollNumber, out name, out password, out privilege, out enabled))
            {
                // An enroll number such as "A12" is skipped, while "007" becomes pin 7; if two
                // enroll numbers give the same pin, the later one replaces the earlier.
                if (int.TryParse(enrollNumber, out pin))
                {
                    users[pin] = new User { Pin = pin, Name = name, Password = password, Privilege = privilege, Enabled = enabled };
                }
            }

            return users;
        }
    }
}
