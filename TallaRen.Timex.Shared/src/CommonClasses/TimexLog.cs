using System;
using System.Diagnostics;
using System.IO;
using Gurock.SmartInspect;

namespace TallaRen.Timex.Shared.CommonClasses
{
    /// <summary>
    /// The product's log: SmartInspect sessions writing to one file per process in the user's
    /// application data folder (TallaRen/Timex/&lt;process&gt;.log).
    /// </summary>
    public static class TimexLog
    {
        private static readonly Lazy<SmartInspect> Inspector = new Lazy<SmartInspect>(() =>
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TallaRen", "Timex",
                Process.GetCurrentProcess().ProcessName + ".log");
            return new SmartInspect("Timex") { DefaultLevel = Level.Message, Enabled = true, Connections = $"file(filename=\"{file}\", append=true)" };
        });

        private static readonly Lazy<Session> ApplicationSession = new Lazy<Session>(() => Inspector.Value.AddSession("Application"));

        private static readonly Lazy<Session> UserSession = new Lazy<Session>(() => Inspector.Value.AddSession("User"));

        /// <summary>
        /// Messages of the program itself.
        /// </summary>
        public static Session Application => ApplicationSession.Value;

        /// <summary>
        /// What the user does in the program's screens.
        /// </summary>
        public static Session User => UserSession.Value;

        /// <summary>
        /// Writes an action (a screen and what was done there, as "Screen\Button_Click") to the session.
        /// </summary>
        public static void LogOperation(Session session, string operation)
        {
            session.LogMessage("{0}", operation);
        }
    }
}
