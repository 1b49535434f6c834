/*
 * Two legacy commands that remove data from the panel: one has no PullSDK counterpart and is
 * refused when run, the other empties the user table over the session Device keeps for the
 * address.
 */
using TallaRen.Timex.PullZKPlugin.Device.Commands.Set;
using TallaRen.Timex.PullZKPlugin.Sdk;

namespace TallaRen.Timex.PullZKPlugin.Device.Commands.Delete
{
    internal sealed class DeleteOneDoorwayCommand : UnsupportedCommand
    {
        public DeleteOneDoorwayCommand(string ip, int port, byte doorwayNumber) : base(ip, port) { }
    }

    /// <summary>
    /// Deletes every user of the panel.
    /// </summary>
    internal sealed class ResetUserDataCommand : CommandBase
    {
        public ResetUserDataCommand(string ip, int port)
            : base(ip, port)
        {
        }

        /// <summary>
        /// An empty condition with empty options removes every row of the user table, and the
        /// answer is the four bytes of the return code.
        /// </summary>
        protected override byte[] Execute(IPullSdk sdk, int handle) => Answer(sdk.DeleteDeviceData(handle, "user", string.Empty, string.Empty));
    }
}
