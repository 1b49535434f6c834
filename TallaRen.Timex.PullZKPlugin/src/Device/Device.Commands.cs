using TallaRen.Timex.PullZKPlugin.Device.Commands.Delete;
using TallaRen.Timex.PullZKPlugin.Device.Commands.Get;
using TallaRen.Timex.PullZKPlugin.Device.Commands.New;
using TallaRen.Timex.PullZKPlugin.Device.Commands.Set;




namespace TallaRen.Timex.PullZKPlugin.Device
{
    partial class Device
    {
    }
}
