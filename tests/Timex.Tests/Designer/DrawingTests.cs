/*
 * Draws designer objects on a 300×300 bitmap with the shared Zoom factor set, then reads single
 * pixels to check positions, border and line widths, and the photo placeholder. Text height is
 * measured once at zoom 1 and again at zoom 2 to show that text scales too. Draw clears the canvas
 * to white each time and puts the factor back to 1 afterwards, so one bitmap serves both draws.
 * InkHeight finds the rows of dark pixels in an area.
 */
using System;
using System.Drawing;
using TallaRen.Timex.RxDesigner.Common;
using TallaRen.Timex.RxDesigner.DesignerObjects;
using Xunit;

namespace Timex.Tests.Designer
{
    public class DrawingTests
    {
        [Fact]
        public void EachObjectDrawsItselfOnTheCanvasScaledByTheZoom()
        {
            using (var canvas = new Bitmap(300, 300))
            {
                var label = new LableDesignerObject { Location = new PointF(5, 80), Size = new SizeF(60, 30), Text = "Text" };
                // The label is drawn alone at zoom 1 to get the reference height of its text
                // inside its own box.
                int inkAtOne = InkHeight(Draw(canvas, 1, label), new Rectangle(5, 80, 60, 30));
                // At zoom 2 every box doubles: the rectangle (5, 5, 40, 20) lands at (10, 10, 80,
                // 40) and the line box (5, 40, 40, 10) at (10, 80, 80, 20).
                Draw(canvas, 2,
                    new RectangleDesignerObject { Location = new PointF(5, 5), Size = new SizeF(40, 20), BorderWidth = 2 },
                    new LineDesignerObject { Location = new PointF(5, 40), Size = new SizeF(40, 10), LineWidth = 2 },
                    new PhotoDesignerObject { Location = new PointF(60, 5), Size = new SizeF(60, 60) },
                    label);

                // The rectangle at (10, 10, 80, 40) with a 4-pixel border, the line across y = 90, 4 pixels wide.
                Assert.Equal(Color.Black.ToArgb(), canvas.GetPixel(12, 30).ToArgb());
                // This pixel lies inside the rectangle but past its 4-pixel border, so it keeps
                // the background.
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(50, 30).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), canvas.GetPixel(50, 91).ToArgb());
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(50, 85).ToArgb());
                // The 3:4 placeholder fills the height of the photo's inset box (122, 12, 116, 116), centred.
                Assert.Equal(Color.Gainsboro.ToArgb(), canvas.GetPixel(140, 70).ToArgb());
                // The photo box (60, 5, 60, 60) doubles to (120, 10, 120, 120). A 3:4 placeholder
                // 116 high is 87 wide, centred from x = 136.5 to 223.5, so x = 130 is white and x
                // = 140 is filled.
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(130, 70).ToArgb());
                Assert.Equal(Color.Gainsboro.ToArgb(), canvas.GetPixel(180, 20).ToArgb());
                // The label's text, twice as high.
                double ratio = (double)InkHeight(canvas, new Rectangle(10, 160, 120, 60)) / inkAtOne;
                // The range allows for rendered text not scaling by exactly two in pixels.
                Assert.InRange(ratio, 1.6, 2.4);
            }
        }

        /// <summary>
        /// The canvas is returned so a call can feed InkHeight directly. The finally resets the
        /// zoom even when a Draw throws.
        /// </summary>
        private static Bitmap Draw(Bitmap canvas, float zoomFactor, params BaseDesignerObject[] items)
        {
            Zoom.Instance.ZoomFactor = zoomFactor;
            try
            {
                using (var graphics = Graphics.FromImage(canvas))
                {
                    graphics.Clear(Color.White);
                    foreach (var item in items)
                        item.Draw(graphics);
                }
                return canvas;
            }
            finally
            {
                Zoom.Instance.ZoomFactor = 1;
            }
        }

        /// <summary>
        /// The height of the dark pixels inside the area.
        /// </summary>
        private static int InkHeight(Bitmap canvas, Rectangle area)
        {
            // top starts at the largest int and bottom at -1, so an area with no dark pixel leaves
            // bottom negative and fails the assertion.
            int top = int.MaxValue, bottom = -1;
            // The area's one-pixel edge is skipped, so a border drawn on the box is not counted as
            // text.
            for (int y = area.Top + 1; y < area.Bottom - 1; y++)
                for (int x = area.Left + 1; x < area.Right - 1; x++)
                    if (canvas.GetPixel(x, y).GetBrightness() < 0.5)
                    {
                        top = Math.Min(top, y);
                        // Rows are scanned from the top down, so the last dark row found is the
                        // bottom one.
                        bottom = y;
                    }
            Assert.True(bottom >= 0, "no text drawn");
            return bottom - top + 1;
        }
    }
}
