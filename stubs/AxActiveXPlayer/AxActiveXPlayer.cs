// Stand-in for the ActiveX RTMP video player (AxActiveXPlayerLib.AxActiveXPlayer), a COM control that cannot run on
// Mono. A plain WinForms control with the members the plugins call: it plays nothing, and shows as its text the
// stream it would play (rtmp://host:port/source), live or from the archive, and the position it was sent to.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AxActiveXPlayerLib
{
    public class AxActiveXPlayer : Control
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private string source;

        public AxActiveXPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public void setSource(string host, int port, string sourceId)
        {
            source = $"rtmp://{host}:{port}/{sourceId}";
            Text = $"{source} stopped";
        }

        public void playLive()
        {
            Text = $"{source} live";
        }

        public void playArchive()
        {
            Text = $"{source} archive";
        }

        /// <summary>
        /// Moves the archive to the position, in milliseconds since 1970-01-01 UTC.
        /// </summary>
        public void seek(long position)
        {
            Text = $"{source} archive from {Epoch.AddMilliseconds(position):yyyy-MM-dd HH:mm:ss.fff} UTC";
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
