/*
 * Adds a badge shape that draws a straight line inside its bounds and exports it as a DevExpress
 * XRLine. Direction picks which edges or midpoints the line joins. LineStyle, ColorLine and
 * LineWidth set the pen. All of this is drawn after the base background and borders, and Clone
 * carries these properties over to the copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using TallaRen.Timex.RxDesigner.Properties;
using TallaRen.Timex.Shared.CommonClasses;
using DevExpress.Utils.Design;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using TallaRen.Timex.RxDesigner.Common;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    public sealed class LineDesignerObject : BaseDesignerObject
    {
        Color colorLine = Color.Black;
        LineDirection directionType = LineDirection.Horizontal;
        DashStyle lineStyle = DashStyle.Solid;
        int lineWidth;

        /// <summary>
        /// The default name comes from ResManager.BadgeLine. ColorLine is set through its property,
        /// while the other defaults are written straight to the fields.
        /// </summary>
        public LineDesignerObject()
        {
            lineWidth = 1;
            ColorLine = Color.Black;
            directionType = LineDirection.Horizontal;
            lineStyle = DashStyle.Solid;
            Name = ResManager.BadgeLine;
        }

        [XtraReportsLocalizedDescription("XRLineLineDirection")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRLine.LineDirection")]
        [SRCategory(ReportStringId.CatAppearance)]
        [DefaultValue(LineDirection.Horizontal)]
        public LineDirection Direction
        {
            get { return directionType; }
            set { SetPropertyValue<LineDirection>("Direction", ref directionType, value); }
        }
        [XtraReportsLocalizedDescription("XRLineLineStyle")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRLine.LineStyle")]
        [SRCategory(ReportStringId.CatAppearance)]
        [DefaultValue(DashStyle.Solid)]
        [TypeConverter("DevExpress.Utils.Design.DashStyleTypeConverter,DevExpress.Utils.v16.1")]
        public DashStyle LineStyle
        {
            get { return lineStyle; }
            set { SetPropertyValue<DashStyle>("LineStyle", ref lineStyle, value); }
        }
        [SRCategory(ReportStringId.CatAppearance)]
        [DefaultValue(typeof(Color), "Black")]
        [LocalizedDisplayName("ColorLine")]
        public Color ColorLine
        {
            get { return colorLine; }
            set
            {
                SetPropertyValue<Color>("ColorLine", ref colorLine, value);
            }
        }
        [XtraReportsLocalizedDescription("XRLineLineWidth")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRLine.LineWidth")]
        [SRCategory(ReportStringId.CatAppearance)]
        [DefaultValue(1)]
        public int LineWidth
        {
            get { return lineWidth; }
            // Values below 1 are raised to 1, so 0 or -3 are stored as 1.
            set { SetPropertyValue<int>("LineWidth", ref lineWidth, Math.Max(value, 1)); }
        }

        internal override void Draw(Graphics graphics)
        {
            // The base call paints the background and borders first, so the line ends up on top of
            // them.
            base.Draw(graphics);

            Zoom zoom = Zoom.Instance;
            using Pen pen = new Pen(ColorLine, (int)(LineWidth * zoom.ZoomFactor)) {DashStyle = LineStyle};
            RectangleF rectangleZoom = zoom.ToZoomRectangle(Location, Size);
            switch (Direction)
            {
                // Runs through the vertical middle: for a zoomed rectangle at (10,20) sized
                // 100x40, it goes from (10,40) to (110,40).
                case LineDirection.Horizontal:
                    graphics.DrawLine(pen, rectangleZoom.X, rectangleZoom.Y + rectangleZoom.Height / 2, rectangleZoom.Right,
                        rectangleZoom.Y + rectangleZoom.Height / 2);
                    break;
                // Runs through the horizontal middle, from the top edge to the bottom edge.
                case LineDirection.Vertical:
                    graphics.DrawLine(pen, rectangleZoom.X + rectangleZoom.Width / 2, rectangleZoom.Y, rectangleZoom.X + rectangleZoom.Width / 2, rectangleZoom.Bottom);
                    break;
                // Joins the top-left corner to the bottom-right corner.
                case LineDirection.BackSlant:
                    graphics.DrawLine(pen, rectangleZoom.X, rectangleZoom.Y, rectangleZoom.Right, rectangleZoom.Bottom);
                    break;
                // Joins the top-right corner to the bottom-left corner.
                case LineDirection.Slant:
                    graphics.DrawLine(pen, rectangleZoom.Right, rectangleZoom.Y, rectangleZoom.X, rectangleZoom.Bottom);
                    break;
            }
        }

        internal override XRControl ToXRControl()
        {
            // The line colour goes into ForeColor. The shared layout from CopyBaseProperties is
            // then applied to the same XRLine.
            return CopyBaseProperties(new XRLine {LineWidth = LineWidth, LineDirection = Direction, ForeColor = ColorLine, LineStyle = LineStyle});
        }

        /// <summary>
        /// Name is not copied, so a clone keeps the default line name.
        /// </summary>
        public override object Clone()
        {
            // The base Clone builds a LineDesignerObject through GetType, so this cast holds.
            var clone = (LineDesignerObject)base.Clone();
            clone.Direction = Direction;
            clone.ColorLine = ColorLine;
            clone.LineWidth = LineWidth;
            clone.LineStyle = LineStyle;
            return clone;
        }
    }
}
