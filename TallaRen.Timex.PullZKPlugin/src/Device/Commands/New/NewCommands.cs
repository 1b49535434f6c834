/*
 * Creating a doorway is a legacy command with no PullSDK counterpart, so running it throws
 * NotSupportedException.
 */
using TallaRen.Timex.PullZKPlugin.Device.Commands.Set;

namespace TallaRen.Timex.PullZKPlugin.Device.Commands.New
{
    internal sealed class NewOneDoorwayCommand : UnsupportedCommand
    {
        public NewOneDoorwayCommand(string ip, int port) : base(ip, port) { }

        public PassagePoint Doorway { get; private set; }
    }
}
