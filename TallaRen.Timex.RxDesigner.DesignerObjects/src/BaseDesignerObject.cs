/*
 * Defines the shared state and behaviour of the shapes on the badge design surface: position,
 * size, back colour and borders. It paints them at the current zoom and turns them into DevExpress
 * report controls. Property setters route through SetPropertyValue from BasePropertySetter.
 * Location and Size pass each coordinate through InRange against BadgeSize.MaxSize before storing
 * it. Subclasses override ToXRControl to build their own report control and pass it to
 * CopyBaseProperties. They override Draw, calling base.Draw first, and extend Clone to copy their
 * extra properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using TallaRen.Timex.RxDesigner.Common;
using DevExpress.Utils.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Design;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    /// <summary>
    /// Base for the designer shapes; its ToXRControl returns null, so only subclasses that override
    /// it produce a report control.
    /// </summary>
    public class BaseDesignerObject : BasePropertySetter, IDesignerObject, IComboBoxObject
    {
        /// <summary>
        /// Lower value passed to InRange for both width and height in the Size setter.
        /// </summary>
        const int MinSize = 8;
        Color backColor = Color.Transparent;

        BorderSide border;
        Color borderColor = Color.Black;
        float borderWidth = 1;
        PointF location;
        SizeF size;

        public BaseDesignerObject()
        {
            backColor = Color.Transparent;
            borderColor = Color.Black;
            borderWidth = 1;
        }

        [SRCategory(ReportStringId.CatLayout)]
        [Editor("DevExpress.XtraReports.Design.BordersEditor," + AssemblyInfo.SRAssemblyReportsExt, typeof (UITypeEditor))]
        [XtraReportsLocalizedDescription("XRControlBorders")]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.Borders")]
        [DefaultValue(typeof (BorderSide), "None")]
        [Localizable(true)]
        public BorderSide Border
        {
            get { return border; }
            set { SetPropertyValue<BorderSide>("Border", ref border, value); }
        }
        [SRCategory(ReportStringId.CatLayout)]
        [DefaultValue(typeof (Color), "Black")]
        [XtraReportsLocalizedDescription("XRControlBorderColor")]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.BorderColor")]
        public Color BorderColor
        {
            get { return borderColor; }
            set { SetPropertyValue<Color>("BorderColor", ref borderColor, value); }
        }
        [SRCategory(ReportStringId.CatLayout)]
        [DefaultValue(typeof (float), "1")]
        [XtraReportsLocalizedDescription("XRControlBorderWidth")]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.BorderWidth")]
        public float BorderWidth
        {
            get { return borderWidth; }
            set { SetPropertyValue<float>("BorderWidth", ref borderWidth, value); }
        }
        /// <summary>
        /// Returns null here; subclasses return a new XRControl already filled in by
        /// CopyBaseProperties.
        /// </summary>
        internal virtual XRControl ToXRControl()
        {
            return null;
        }
        /// <summary>
        /// Writes the shared layout properties onto the given control and returns that same
        /// instance so callers can chain it. Name goes into Tag, and derived properties are left
        /// for the caller.
        /// </summary>
        internal XRControl CopyBaseProperties(XRControl control)
        {
            control.Tag = Name;
            control.Borders = Border;
            control.BorderColor = BorderColor;
            control.BorderWidth = BorderWidth;
            control.SizeF = Size;
            control.LocationF = Location;
            control.BackColor = BackColor;
            return control;
        }

        /// <summary>
        /// Paints the zoomed bounds with BackColor, then draws all four edges. Sides in Border use
        /// BorderColor at BorderWidth times the zoom factor. The other sides are drawn as a 1-pixel
        /// Gainsboro guide, so the shape outline stays visible on the surface.
        /// </summary>
        internal virtual void Draw(Graphics graphics)
        {
            double zoomFactor = Zoom.Instance.ZoomFactor;
            RectangleF rectangleZoom = Zoom.Instance.ToZoomRectangle(Location, Size);

            using (var backBrush = new SolidBrush(BackColor))
                graphics.FillRectangle(backBrush, rectangleZoom);
            ControlPaint.DrawBorder(graphics, Rectangle.Round(rectangleZoom), ConvertToColor(BorderSide.Left), ConvertToWidth(BorderSide.Left, zoomFactor), ButtonBorderStyle.Solid, ConvertToColor(BorderSide.Top),
                ConvertToWidth(BorderSide.Top, zoomFactor), ButtonBorderStyle.Solid, ConvertToColor(BorderSide.Right), ConvertToWidth(BorderSide.Right, zoomFactor), ButtonBorderStyle.Solid, ConvertToColor(BorderSide.Bottom), ConvertToWidth(BorderSide.Bottom, zoomFactor),
                ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Colour for one edge: the border colour when that side is set in Border, otherwise
        /// Gainsboro.
        /// </summary>
        Color ConvertToColor(BorderSide side)
        {
            if (!border.HasFlag(side))
                return Color.Gainsboro;
            return borderColor;
        }
        /// <summary>
        /// Width for one edge, truncated to an int: BorderWidth 1.5 at zoom 2 gives 3, and
        /// BorderWidth 1 at zoom 0.5 gives 0. A side not in Border always gets 1.
        /// </summary>
        int ConvertToWidth(BorderSide side, double zoomFactor)
        {
            if (!Border.HasFlag(side))
                return 1;
            return (int)(BorderWidth * zoomFactor);
        }
        [SRCategory(ReportStringId.CatLayout)]
        [LocalizedDisplayName("Nazvanie")]
        public string Name { get; set; }
        public event Action<IDesignerObject> Selected;
        /// <summary>
        /// Raises Selected with this object; nothing happens when there are no subscribers.
        /// </summary>
        public void Select()
        {
            if (Selected != null)
                Selected(this);
        }
        [TypeConverter(typeof(TypePointFConverter))]
        [SRCategory(ReportStringId.CatLayout)]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.Location")]
        [Browsable(true)]
        public PointF Location
        {
            get { return location; }
            set 
            {
                // X is passed to InRange with 0 and BadgeSize.MaxSize.Width, and Y with 0 and
                // BadgeSize.MaxSize.Height.
                SetPropertyValue<PointF>("Location",ref location,new PointF(
                    value.X.InRange(0,BadgeSize.MaxSize.Width),
                    value.Y.InRange(0,BadgeSize.MaxSize.Height)));
            }
        }
        [SRCategory(ReportStringId.CatLayout)]
        [DefaultValue(typeof (Color), "Transparent")]
        [XtraReportsLocalizedDescription("XRControlBackColor")]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.BackColor")]
        public Color BackColor
        {
            get { return backColor; }
            set 
            {
                SetPropertyValue<Color>("BackColor", ref backColor, value);
            }
        }
        /// <summary>
        /// The clone is of the same type; Name is not copied, so it keeps its type's default name.
        /// </summary>
        public virtual object Clone()
        {
            // Creates the runtime type, passing true so non-public constructors such as
            // PhotoDesignerObject's internal one can be used. The constructor sets the type's
            // defaults, and the values below then overwrite them through the setters, so InRange
            // applies again.
            var clone = (BaseDesignerObject)Activator.CreateInstance(GetType(), true);
            clone.Size = Size;
            clone.Location = Location;
            clone.BackColor = BackColor;
            clone.BorderColor = BorderColor;
            clone.BorderWidth = BorderWidth;
            clone.Border = Border;
            return clone;
        }
        [SRCategory(ReportStringId.CatLayout)]
        [DXDisplayName(typeof (ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.Size")]
        [XtraReportsLocalizedDescription("XRControlSizeF")]
        [TypeConverter(typeof(SizeFTypeConverter))]
        [Localizable(true)]
        [Browsable(true)]
        public SizeF Size
        {
            get { return size; }
            // Width and height are each passed to InRange with MinSize and the matching
            // BadgeSize.MaxSize dimension.
            set { SetPropertyValue<SizeF>("Size",ref size,
                new SizeF(value.Width.InRange(MinSize,BadgeSize.MaxSize.Width),value.Height.InRange(MinSize, BadgeSize.MaxSize.Height))); }
        }
    }
}
