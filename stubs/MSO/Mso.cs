// Stand-in for the native MorphoSmart MSO layer that 006's C++/CLI wrapper is built over: the device
// handle, the capture configuration, the callback sink and the module's functions. No USB sensor
// exists here: a sensor is attached by its device id and a test or a caller lays fingers on it as
// images, one touch each. An enrollment takes those touches as the sensor would (asks for the finger,
// guides it to the centre, asks to press harder, reports quality, previews and progress, refuses a
// touch of another finger) and codes the template from the best image it took: the ridge direction
// of each 16x16 block.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MSO
{
    /// <summary>
    /// A sensor on the USB bus and the fingers laid on it.
    /// </summary>
    public sealed class sensor
    {
        private static readonly ConcurrentDictionary<string, sensor> attached = new ConcurrentDictionary<string, sensor>();
        private readonly BlockingCollection<Bitmap> touches = new BlockingCollection<Bitmap>();

        /// <summary>Plugs in the sensor with this device id (or gives the one plugged in).</summary>
        public static sensor attach(string id) => attached.GetOrAdd(id, _ => new sensor());

        public static void detach(string id) => attached.TryRemove(id, out _);

        internal static sensor find(string id) => attached.TryGetValue(id, out var s) ? s : null;

        /// <summary>Lays a finger on the glass: the sensor sees this image at its next touch.</summary>
        public void lay_finger(Bitmap image) => touches.Add(image);

        internal bool take(uint timeout, out Bitmap image) => touches.TryTake(out image, (int)timeout);
    }

    /// <summary>
    /// What the sink hands the device's callbacks to: images come as 8-bit grey rows.
    /// </summary>
    public interface callback_target
    {
        void finger_command(int cmd);
        void code_quality(int quality);
        void detect_quality(int quality);
        void enrollment(int currentFP, int totalFP, int currentFinger, int totalFingers);
        void low_image(byte[] pixels, int width, int height);
        void final_image(byte[] pixels, int width, int height);
        void handle_error(string msg);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct device_handle
    {
        public IntPtr sensor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct config
    {
        public int acquisitions;
        public int min_quality;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct callback_sink
    {
        public IntPtr target;
    }

    public static unsafe class internal_module_functions
    {
        // Finger commands, as the wrapper's callers read them.
        private const int NoFinger = 0, MoveUp = 1, MoveDown = 2, MoveLeft = 3, MoveRight = 4, PressHarder = 5,
            RemoveFinger = 7, Success = 8, FingerDetected = 9;

        private static T* alloc<T>(T value) where T : unmanaged
        {
            var p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = value;
            return p;
        }

        private static IntPtr handle(object target) => GCHandle.ToIntPtr(GCHandle.Alloc(target));

        private static void free(IntPtr handle) => GCHandle.FromIntPtr(handle).Free();

        public static config* config_new() => alloc(new config { acquisitions = 3, min_quality = 40 });

        public static void config_delete(config* cfg) => Marshal.FreeHGlobal((IntPtr)cfg);

        /// <summary>Opens the sensor with this id; null when none is plugged in (one that is answers at once, so the timeout is not waited).</summary>
        public static device_handle* device_open(string id, int timeout)
        {
            var s = sensor.find(id);
            return s == null ? null : alloc(new device_handle { sensor = handle(s) });
        }

        public static void device_close(device_handle* dev)
        {
            free(dev->sensor);
            Marshal.FreeHGlobal((IntPtr)dev);
        }

        public static callback_sink* callback_sink_new(callback_target target) => alloc(new callback_sink { target = handle(target) });

        public static void callback_sink_delete(callback_sink* sink)
        {
            free(sink->target);
            Marshal.FreeHGlobal((IntPtr)sink);
        }

        /// <summary>
        /// Takes cfg->acquisitions good touches of one finger, each awaited for up to timeout ms, and
        /// returns the template of the best; null when no finger came in time. A touch whose ridges
        /// do not agree with the first good one is reported as an error and taken again.
        /// </summary>
        public static byte[] enroll(device_handle* dev, config* cfg, callback_sink* sink, uint timeout)
        {
            var s = (sensor)GCHandle.FromIntPtr(dev->sensor).Target;
            var cb = (callback_target)GCHandle.FromIntPtr(sink->target).Target;
            byte[] best = null, first = null;
            var bestQuality = -1;
            for (var acquisition = 1; acquisition <= cfg->acquisitions;)
            {
                cb.enrollment(acquisition, cfg->acquisitions, 1, 1);
                cb.finger_command(NoFinger);
                if (!s.take(timeout, out var image))
                    return null;
                cb.finger_command(FingerDetected);
                int w = image.Width, h = image.Height;
                var grey = new byte[w * h];
                for (var y = 0; y < h; y++)
                    for (var x = 0; x < w; x++)
                    {
                        var c = image.GetPixel(x, y);
                        grey[y * w + x] = (byte)((c.R * 30 + c.G * 59 + c.B * 11) / 100);
                    }
                cb.low_image(preview(grey, w, h), w / 4, h / 4);
                var quality = contrast(grey);
                cb.detect_quality(quality);
                var move = placement(grey, w, h);
                if (move != NoFinger || quality < cfg->min_quality)
                {
                    cb.finger_command(move != NoFinger ? move : PressHarder);
                    cb.finger_command(RemoveFinger);
                    continue;
                }
                var template = code(grey, w, h, out var codeQuality);
                cb.code_quality(codeQuality);
                cb.final_image(grey, w, h);
                cb.finger_command(RemoveFinger);
                if (first != null && !same_finger(first, template))
                {
                    cb.handle_error("The touch is not of the finger being enrolled.");
                    continue;
                }
                first = first ?? template;
                if (codeQuality > bestQuality)
                {
                    best = template;
                    bestQuality = codeQuality;
                }
                acquisition++;
            }
            cb.finger_command(Success);
            return best;
        }

        /// <summary>The image shrunk four times, each pixel the mean of its 4x4 block.</summary>
        /// <summary>Whether 60% of the blocks with ridges in both templates run within 20 degrees.</summary>
        private static bool same_finger(byte[] a, byte[] b)
        {
            int both = 0, agree = 0;
            for (var i = 2; i < a.Length && i < b.Length; i++)
                if (a[i] != 255 && b[i] != 255)
                {
                    both++;
                    var d = Math.Abs(a[i] - b[i]);
                    if (Math.Min(d, 180 - d) <= 20)
                        agree++;
                }
            return both > 0 && agree * 10 >= both * 6;
        }

        private static byte[] preview(byte[] grey, int w, int h)
        {
            var small = new byte[(w / 4) * (h / 4)];
            for (var y = 0; y < h / 4 * 4; y++)
                for (var x = 0; x < w / 4 * 4; x++)
                    small[y / 4 * (w / 4) + x / 4] += (byte)(grey[y * w + x] / 16);
            return small;
        }

        /// <summary>Spread of the grey levels, 0 (blank) to 100.</summary>
        private static int contrast(byte[] grey)
        {
            double sum = 0, squares = 0;
            foreach (var v in grey)
            {
                sum += v;
                squares += v * v;
            }
            var mean = sum / grey.Length;
            return (int)Math.Min(100, Math.Sqrt(squares / grey.Length - mean * mean) * 100 / 127);
        }

        /// <summary>Where the finger must move for its print (the dark weight) to lie in the middle third.</summary>
        private static int placement(byte[] grey, int w, int h)
        {
            double weight = 0, cx = 0, cy = 0;
            for (var i = 0; i < grey.Length; i++)
            {
                var dark = 255 - grey[i];
                weight += dark;
                cx += dark * (i % w);
                cy += dark * (i / w);
            }
            if (weight == 0)
                return NoFinger;
            cx = cx / weight - w / 2.0;
            cy = cy / weight - h / 2.0;
            if (Math.Abs(cy) > h / 6.0 && Math.Abs(cy) * w >= Math.Abs(cx) * h)
                return cy > 0 ? MoveUp : MoveDown;
            if (Math.Abs(cx) > w / 6.0)
                return cx > 0 ? MoveLeft : MoveRight;
            return NoFinger;
        }

        /// <summary>
        /// The template: block columns and rows, then for each 16x16 block the ridge direction in
        /// degrees (0-179), 255 where the block holds no clear ridges. Its quality is the percentage of
        /// blocks with clear ridges.
        /// </summary>
        private static byte[] code(byte[] grey, int w, int h, out int quality)
        {
            int cols = w / 16, rows = h / 16, clear = 0;
            var template = new byte[2 + cols * rows];
            template[0] = (byte)cols;
            template[1] = (byte)rows;
            for (var b = 0; b < cols * rows; b++)
            {
                double gxx = 0, gyy = 0, gxy = 0;
                for (var y = Math.Max(1, b / cols * 16); y < Math.Min(h - 1, b / cols * 16 + 16); y++)
                    for (var x = Math.Max(1, b % cols * 16); x < Math.Min(w - 1, b % cols * 16 + 16); x++)
                    {
                        double gx = grey[y * w + x + 1] - grey[y * w + x - 1], gy = grey[(y + 1) * w + x] - grey[(y - 1) * w + x];
                        gxx += gx * gx;
                        gyy += gy * gy;
                        gxy += gx * gy;
                    }
                var energy = gxx + gyy;
                if (energy > 0 && Math.Sqrt((gxx - gyy) * (gxx - gyy) + 4 * gxy * gxy) / energy > 0.5)
                {
                    // Gradients run across the ridges: the ridge lies a right angle from their mean.
                    var degrees = (Math.Atan2(2 * gxy, gxx - gyy) / 2 * 180 / Math.PI + 90 + 180) % 180;
                    template[2 + b] = (byte)degrees;
                    clear++;
                }
                else
                    template[2 + b] = 255;
            }
            quality = cols * rows == 0 ? 0 : clear * 100 / (cols * rows);
            return template;
        }
    }
}
