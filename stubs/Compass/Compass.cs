// Stand-in for the native Compass video-system layer that 001's C++/CLI wrapper is built over: the
// CORBA ORB handle, the native camera-builder object and the module's helper functions. No ORB or
// camera system exists here, so these only hold memory and text the way the wrapper reads them.
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace CompassWrapper
{
    /// <summary>
    /// Camera models the builder can describe.
    /// </summary>
    public enum CameraType
    {
        Unknown = 0
    }

    /// <summary>
    /// Handle of the native ORB.
    /// </summary>
    public sealed class ORBHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public ORBHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return true;
        }
    }

    /// <summary>
    /// The native camera-builder object: profile fields hold handles of native strings, 0 when unset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct camera_builder_impl_t
    {
        public uint primaryProfile_;
        public uint secondaryProfile_;
    }

    /// <summary>
    /// The module's native helpers.
    /// </summary>
    public static unsafe class Module1
    {
        /// <summary>Releases what the builder object holds.</summary>
        public static void rp(camera_builder_impl_t* pimpl)
        {
            pimpl->primaryProfile_ = 0;
            pimpl->secondaryProfile_ = 0;
        }

        /// <summary>Frees native memory.</summary>
        public static void delete(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>Resolves a native string handle.</summary>
        public static IntPtr acw(uint handle)
        {
            return (IntPtr)handle;
        }

        /// <summary>Reads a native wide string.</summary>
        public static string va(IntPtr str)
        {
            return Marshal.PtrToStringUni(str);
        }
    }
}
