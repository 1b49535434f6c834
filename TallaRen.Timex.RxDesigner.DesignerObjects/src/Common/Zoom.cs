using System.Drawing;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// The zoom of the designer canvas: elements are kept in badge units and drawn at ZoomFactor times that.
    /// </summary>
    public sealed class Zoom
    {
        public static Zoom Instance { get; } = new Zoom();

        public float ZoomFactor { get; set; } = 1;

        public RectangleF ToZoomRectangle(PointF location, SizeF size)
        {
            return new RectangleF(location.X * ZoomFactor, location.Y * ZoomFactor, size.Width * ZoomFactor, size.Height * ZoomFactor);
        }
    }
}
