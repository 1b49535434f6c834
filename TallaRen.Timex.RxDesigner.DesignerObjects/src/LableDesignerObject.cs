/*
 * Adds text, font, colour and alignment to a badge element on top of the box settings kept by
 * BaseDesignerObject. Draw paints the base box and borders first, then the text over them, scaled
 * by the shared Zoom instance. ToXRControl builds an XRLabel from the text settings and then
 * stamps the shared box settings onto it. Clone builds on the base clone and copies the text
 * settings. Subclasses read the protected textAlign field directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.Shared.CommonClasses;

using DevExpress.Utils.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

using Color = System.Drawing.Color;

namespace TallaRen.Timex.RxDesigner.DesignerObjects
{
    /// <summary>
    /// Fixed-text element, drawn with a zoomed font and exported as an XRLabel.
    /// </summary>
    public class LableDesignerObject : BaseDesignerObject
    {
        Font font;
        string text;
        /// <summary>
        /// Protected so subclasses can turn it into report alignment on export; the constructor
        /// writes it directly rather than through TextAlign.
        /// </summary>
        protected ContentAlignment textAlign;
        Color textColor;

        public LableDesignerObject()
        {
            // These starting values match the DefaultValue attributes below, so the property grid
            // shows a new label's settings as unchanged.
            TextFont = new Font("Times New Roman", 9);
            Text = "Text";
            TextColor = Color.Black;
            textAlign = ContentAlignment.MiddleCenter;
            Name = ResManager.BadgeLable;
        }

        [DefaultValue(typeof(string), "Text")]
        [SRCategory(ReportStringId.CatAppearance)]
        [XtraReportsLocalizedDescription("XRControlText")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.Text")]
        public string Text
        {
            get { return text; }
            set
            {
                // A null value is ignored, so Text never becomes null after the constructor sets
                // it.
                if (value != null)
                    SetPropertyValue<string>("Text", ref text, value);
            }
        }
        [XtraReportsLocalizedDescription("XRControlTextAlignment")]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.TextAlignment")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [SRCategory(ReportStringId.CatAppearance)]
        [TypeConverter(typeof(ContentAlignmentTypeConverter))]
        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set { SetPropertyValue<ContentAlignment>("TextAlign", ref textAlign, value); }
        }
        [SRCategory(ReportStringId.CatAppearance)]
        [XtraReportsLocalizedDescription("XRControlFont")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor("DevExpress.XtraReports.Design.XRFontEditor," + AssemblyInfo.SRAssemblyReportsExt, typeof(UITypeEditor))]
        [Localizable(true)]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.Font")]
        [TypeConverter(typeof(FontTypeConverter))]
        public Font TextFont
        {
            get { return font; }
            set { SetPropertyValue<Font>("TextFont", ref font, value); }
        }
        [DefaultValue(typeof(Color), "Black")]
        [SRCategory(ReportStringId.CatAppearance)]
        [XtraReportsLocalizedDescription("XRControlForeColor")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "DevExpress.XtraReports.UI.XRControl.ForeColor")]
        public Color TextColor
        {
            get { return textColor; }
            set { SetPropertyValue<Color>("TextColor", ref textColor, value); }
        }

        internal override void Draw(Graphics graphics)
        {
            // The base call comes first, so the back colour and borders sit under the text rather
            // than over it.
            base.Draw(graphics);
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            var label = this;
            var zoom = Zoom.Instance;
            // A new font scaled by the zoom is built on every draw; for example, 9 pt at a zoom
            // factor of 2 draws at 18 pt.
            using var fontZoom = new Font(label.TextFont.FontFamily, label.TextFont.Size * zoom.ZoomFactor, label.TextFont.Style,
                label.TextFont.Unit, label.TextFont.GdiCharSet, label.TextFont.GdiVerticalFont);
            // Rounded to whole pixels because TextRenderer.DrawText takes an integer Rectangle,
            // not a RectangleF.
            var rectangleZoom = Rectangle.Round(zoom.ToZoomRectangle(Location, Size));
            // The alignment is turned into TextRenderer flags, so the screen placement matches the
            // exported TextAlignment.
            TextRenderer.DrawText(graphics, label.Text, fontZoom, rectangleZoom, label.TextColor, Color.Empty, textAlign.ConvertToTextFlags());
        }

        internal override XRControl ToXRControl()
        {
            // The XRLabel gets the same Font instance this object holds, not a copy;
            // CopyBaseProperties runs last, so its Tag, borders, size, location and back colour
            // come from this element.
            return CopyBaseProperties(new XRLabel { Text = Text, TextAlignment = textAlign.ToTextAlignment(), Font = TextFont, ForeColor = TextColor });
        }

        public override object Clone()
        {
            // base.Clone creates an instance of the runtime type, so this cast also holds when a
            // TextFieldDesignerObject is cloned; that instance's constructor defaults are then
            // overwritten here.
            var clone = (LableDesignerObject)base.Clone();
            clone.Text = Text;
            // The clone shares this object's Font reference, so both elements point to one Font
            // object.
            clone.TextFont = TextFont;
            clone.TextColor = TextColor;
            // The alignment goes through the property setter rather than the field, unlike the
            // constructor.
            clone.TextAlign = TextAlign;
            return clone;
        }
    }
}
