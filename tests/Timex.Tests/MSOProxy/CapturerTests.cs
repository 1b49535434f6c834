/*
 * Attaches the sensor MSO-1 and queues bitmaps on it with lay_finger. Enroll then opens a
 * DeviceHandle and a Capturer, records each capturer event as a text line, and runs CreateTemplate
 * on a pool thread. The assertions compare the event sequence, the quality values, and the
 * templates: the same prints must give the same template and different ridges a different one.
 * Dispose detaches the sensor. The "MSO sensor" collection makes these tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MSOProxy;
using Xunit;

namespace Timex.Tests.MSOProxy
{
    /// <summary>
    /// 006's capturer on the stand-in sensor, opened and driven the way 009's MSOEnrollmentDevice does:
    /// a device handle, a capturer over it with a 100 ms timeout, CreateTemplate on a pool thread.
    /// </summary>
    [Collection("MSO sensor")]
    public class CapturerTests : IDisposable
    {
        private const string DeviceId = "MSO-1";
        private readonly MSO.sensor sensor = MSO.sensor.attach(DeviceId);
        private readonly List<string> events = new List<string>();
        private readonly List<int> qualities = new List<int>();

        public void Dispose() => MSO.sensor.detach(DeviceId);

        /// <summary>A print of rings around (cx, cy), or of straight slanted ridges.</summary>
        private static Bitmap Finger(int cx = 64, int cy = 64, int ink = 0, bool rings = true)
        {
            var image = new Bitmap(128, 128);
            using (var g = Graphics.FromImage(image))
            using (var pen = new Pen(Color.FromArgb(ink, ink, ink), 2))
            {
                g.Clear(Color.White);
                for (var r = 6; r <= 48; r += 6)
                    if (rings)
                        g.DrawEllipse(pen, cx - r, cy - r, 2 * r, 2 * r);
                for (var k = -128; !rings && k < 128; k += 6)
                    g.DrawLine(pen, k, 0, k + 128, 128);
            }
            return image;
        }

        private void Lay(params Bitmap[] touches)
        {
            foreach (var touch in touches)
                sensor.lay_finger(touch);
        }

        private byte[] Enroll()
        {
            using (var device = new DeviceHandle(DeviceId, 10000))
            using (var capturer = new Capturer(device, 100))
            {
                capturer.Enrollment += (fp, totalFp, finger, totalFingers) => events.Add($"enrollment {fp}/{totalFp} {finger}/{totalFingers}");
                capturer.FingerCommand += cmd => events.Add($"command {cmd}");
                capturer.DetectQuality += q => { events.Add("detect quality"); qualities.Add(q); };
                capturer.CodeQuality += q => { events.Add("code quality"); qualities.Add(q); };
                capturer.LowImage += img => events.Add($"low image {img.Width}x{img.Height}");
                capturer.FinalImage += img => events.Add($"final image {img.Width}x{img.Height}");
                capturer.HandleError += msg => events.Add("error");
                // CreateTemplate runs on a pool thread, and this call blocks until it returns a
                // template or throws.
                return Task.Run(() => capturer.CreateTemplate()).GetAwaiter().GetResult();
            }
        }

        [Fact]
        public void EnrollsAFingerFromTheTouchesLaidOnTheSensor()
        {
            Lay(Finger(), Finger(), Finger());
            var template = Enroll();

            var touch = new[] { "command 0", "command 9", "low image 32x32", "detect quality", "code quality", "final image 128x128", "command 7" };
            // Each of the three touches n starts with "enrollment n/3 1/1" and then follows the
            // same per-touch sequence. A single "command 8" ends the whole run.
            var expected = Enumerable.Range(1, 3).SelectMany(n => new[] { $"enrollment {n}/3 1/1" }.Concat(touch)).Concat(new[] { "command 8" });
            Assert.Equal(expected, events);
            Assert.All(qualities, q => Assert.InRange(q, 40, 100));
            // The template is 2 + 8 × 8 = 66 bytes long.
            Assert.Equal(2 + 8 * 8, template.Length);

            Lay(Finger(), Finger(), Finger());
            Assert.Equal(template, Enroll());
            Lay(Finger(rings: false), Finger(rings: false), Finger(rings: false));
            // Straight ridges must give a template that differs from the one made from rings.
            Assert.NotEqual(template, Enroll());
        }

        [Fact]
        public void TakesAgainAMisplacedFaintOrOtherFingerTouch()
        {
            // The first three touches are off-centre in x, off-centre in y, and faint. The fifth
            // has straight ridges. The other three are good prints.
            Lay(Finger(cx: 110), Finger(cy: 20), Finger(ink: 225), Finger(), Finger(rings: false), Finger(), Finger());
            var template = Enroll();

            var commands = events.Where(e => e.StartsWith("command")).ToList();
            Assert.Equal(new[] { "command 0", "command 9", "command 3", "command 7" }, commands.Take(4));
            Assert.Equal(new[] { "command 0", "command 9", "command 2", "command 7" }, commands.Skip(4).Take(4));
            Assert.Equal(new[] { "command 0", "command 9", "command 5", "command 7" }, commands.Skip(8).Take(4));
            // Index 11 is the touch digit, because "enrollment " is 11 characters long. The
            // rejected touches 1 to 3 are retaken as touch 1, and the bad fifth touch is retaken
            // as touch 2.
            Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 3 }, events.Where(e => e.StartsWith("enrollment")).Select(e => e[11] - '0'));
            // Exactly one touch raises HandleError.
            Assert.Single(events, "error");
            Assert.Equal("command 8", events.Last());

            events.Clear();
            Lay(Finger(), Finger(), Finger());
            // After the retakes, the template still matches one made from three clean touches.
            Assert.Equal(template, Enroll());
        }

        [Fact]
        public void FailsWhenNoFingerIsLaidOrNoSensorIsPlugged()
        {
            // With no touch laid, enrollment times out after the first two events.
            Assert.Throws<TimeoutException>(() => Enroll());
            Assert.Equal(new[] { "enrollment 1/3 1/1", "command 0" }, events);

            MSO.sensor.detach(DeviceId);
            // Once the sensor is detached, opening a device handle throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new DeviceHandle(DeviceId, 10000));
        }
    }
}
