using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// Binds an export of a native library to a delegate at run time, so that the library is looked for only
    /// when it is used. A library is loaded once per process: from the folder of the assembly that declares
    /// the delegate when it is there, else by name as the system finds it.
    /// </summary>
    public static class DynamicInvoker
    {
        private static readonly Dictionary<string, IntPtr> Libraries = new Dictionary<string, IntPtr>();

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// The export as a delegate; DllNotFoundException when the library cannot be loaded,
        /// EntryPointNotFoundException when it has no such export.
        /// </summary>
        public static TDelegate CreateDynamicDllInvoke<TDelegate>(string entryPoint, string library)
            where TDelegate : class
        {
            var handle = Load(library, Path.GetDirectoryName(typeof(TDelegate).Assembly.Location));
            var address = IsWindows ? GetProcAddress(handle, entryPoint) : dlsym(handle, entryPoint);
            if (address == IntPtr.Zero)
            {
                throw new EntryPointNotFoundException($"{library} has no export {entryPoint}.");
            }

            return (TDelegate)(object)Marshal.GetDelegateForFunctionPointer(address, typeof(TDelegate));
        }

        private static IntPtr Load(string library, string folder)
        {
            lock (Libraries)
            {
                IntPtr handle;
                if (Libraries.TryGetValue(library, out handle))
                {
                    return handle;
                }

                var path = Path.Combine(folder ?? string.Empty, library);
                path = File.Exists(path) ? path : library;
                handle = IsWindows ? LoadLibrary(path) : dlopen(path, RtldNow);
                if (handle == IntPtr.Zero)
                {
                    throw new DllNotFoundException(IsWindows ? $"{library} cannot be loaded." : $"{library}: {Marshal.PtrToStringAnsi(dlerror())}");
                }

                Libraries[library] = handle;
                return handle;
            }
        }

        private const int RtldNow = 2;

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr module, string procName);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlsym(IntPtr handle, string symbol);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlerror();
    }
}
