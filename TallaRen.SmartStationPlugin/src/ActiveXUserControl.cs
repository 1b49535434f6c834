using System.Windows.Forms;
using AxActiveXPlayerLib;

namespace TallaRen.SmartStationPlugin
{
    /// <summary>
    /// The screen a camera's video plays on: the RTMP player, filling the control.
    /// </summary>
    internal sealed class ActiveXUserControl : UserControl
    {
        internal readonly AxActiveXPlayer axActiveXPlayer1 = new AxActiveXPlayer { Dock = DockStyle.Fill };

        public ActiveXUserControl()
        {
            Controls.Add(axActiveXPlayer1);
        }
    }
}
