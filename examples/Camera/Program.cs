using System;
using CompassWrapper;

namespace Camera
{
    /// <summary>
    /// Example: Camera.exe type name address port [login password] - a camera builder over an ORB handle of the
    /// stand-in, with these settings; prints its profiles, disposes it and prints whether the ORB handle is closed.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: Camera type name address port [login password]");
                return 2;
            }

            var orb = new ORBHandle();
            var builder = new CameraBuilder(orb)
                .WithCameraType((CameraType)Enum.Parse(typeof(CameraType), args[0]))
                .WithCameraName(args[1])
                .WithIP(args[2])
                .WithPort(int.Parse(args[3]))
                .Authorize(args.Length > 4 ? args[4] : null, args.Length > 5 ? args[5] : null);
            Console.WriteLine("Primary profile: " + (builder.PrimaryProfile() ?? "(none)"));
            Console.WriteLine("Secondary profile: " + (builder.SecondaryProfile() ?? "(none)"));
            builder.Dispose();
            Console.WriteLine("ORB handle closed: " + orb.IsClosed);
            return 0;
        }
    }
}
