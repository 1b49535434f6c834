/*
 * Creates one shared SmartInspect instance the first time a session is requested and hands out
 * named sessions on it. The instance writes to a rolling per-user log file under the common
 * application data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using Gurock.SmartInspect;
// ReSharper disable once CheckNamespace
namespace TallaRen.GalvoLor
{
    public static class LogSession
    {
        /// <summary>
        /// Lazy's default mode is thread-safe, so InitSi runs once even when several threads create
        /// sessions at the same time.
        /// </summary>
        static readonly Lazy<SmartInspect> Si = new Lazy<SmartInspect>(InitSi);
        static SmartInspect InitSi()
        {
            // Falls back to the executing assembly when there is no entry assembly.
            var si = new SmartInspect((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name) { DefaultLevel = Level.Debug, Enabled = true };
            var projePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"TallaRen\Melradex");
            var path = Path.Combine(projePath, Environment.UserName);
            // The access rule is applied only when this user's folder is first created.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                var dSecurity = new DirectorySecurity();
                dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                   FileSystemRights.FullControl,
                   InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                   PropagationFlags.None,
                   AccessControlType.Allow));
                // The rule goes on the shared parent and inherits to child folders and files, so
                // every user can write beneath it. Folder ACLs exist on Windows only.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Directory.SetAccessControl(projePath, dSecurity);
            }
            // Appends to the process-named file, which rolls at 50 MB and keeps up to five parts.
            si.Connections = $"file(filename={path}\\{Process.GetCurrentProcess().ProcessName}.log, append=true, maxsize=\"50MB\", maxparts=5 )";
            return si;
        }

        public static Session CreateLogSession(string sessionName)
        {
            return Si.Value.AddSession(sessionName);
        }
    }
}
