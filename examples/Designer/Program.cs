/*
 * Builds a fixed badge of six designer objects, turns each into a report control and prints one
 * line per control with its place, borders, colors and, by control kind, its text, line or picture
 * sizing and data bindings. With a file name it also renders the badge. The shared Zoom instance
 * gets its factor first, and the bitmap is sized from the 216 by 340 canvas at that factor. Each
 * object then draws itself onto the bitmap in array order, so later objects paint over earlier
 * ones.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using DevExpress.XtraReports.UI;
using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.RxDesigner.DesignerObjects;

namespace Designer
{
    /// <summary>
    /// Example: Designer.exe [picture.png] [zoom] - builds a badge from the designer objects and writes the report
    /// controls it gives; with a file name it also draws the badge there as the canvas shows it at that zoom (2).
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var badge = new BaseDesignerObject[]
            {
                new RectangleDesignerObject { Location = new PointF(0, 0), Size = new SizeF(214, 338), BorderWidth = 2 },
                new PhotoDesignerObject { Location = new PointF(57, 20), Size = new SizeF(100, 130), UsePreview = true },
                new TextFieldDesignerObject { Location = new PointF(10, 165), Size = new SizeF(194, 30), Field = "FIO" },
                new TextFieldDesignerObject { Location = new PointF(10, 200), Size = new SizeF(194, 25), Field = "Doljnost.Name" },
                new LineDesignerObject { Location = new PointF(10, 240), Size = new SizeF(194, 10), LineWidth = 2 },
                new LableDesignerObject { Location = new PointF(10, 260), Size = new SizeF(194, 40), Text = "VISITOR", TextColor = Color.DarkRed }
            };
            foreach (var item in badge)
                Console.WriteLine(Describe(item.ToXRControl()));
            if (args.Length == 0)
                return;
            // The invariant culture makes a dot the decimal separator on any machine, so 1.5 reads
            // as one and a half; without a second argument the factor is 2.
            Zoom.Instance.ZoomFactor = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 2;
            var size = Zoom.Instance.ToZoomRectangle(PointF.Empty, new SizeF(216, 340)).Size.ToSize();
            using (var picture = new Bitmap(size.Width, size.Height))
            {
                // The graphics object is disposed before Save, so all drawing is finished when the
                // file is written.
                using (var graphics = Graphics.FromImage(picture))
                {
                    // A new bitmap starts fully transparent; the white fill gives the badge a
                    // visible background.
                    graphics.Clear(Color.White);
                    foreach (var item in badge)
                        item.Draw(graphics);
                }
                picture.Save(args[0], ImageFormat.Png);
            }
        }

        private static string Describe(XRControl control)
        {
            // Color names are the known color names, or hex ARGB for colors that have none.
            string text = $"{control.GetType().Name} \"{control.Tag}\" at {control.LocationF}, {control.SizeF}, borders {control.Borders} " +
                          $"{control.BorderWidth} {control.BorderColor.Name}, back {control.BackColor.Name}";
            if (control is XRLabel label)
                text += $", text \"{label.Text}\" {label.TextAlignment} {label.Font.Name} {label.Font.SizeInPoints}pt {label.ForeColor.Name}";
            if (control is XRLine line)
                text += $", line {line.LineDirection} {line.LineWidth} {line.LineStyle} {line.ForeColor.Name}";
            if (control is XRPictureBox picture)
                text += $", sizing {picture.Sizing}";
            foreach (var binding in control.DataBindings)
                text += $", {binding.PropertyName} bound to {binding.DataMember}";
            return text;
        }
    }
}
