using System;
using Gurock.SmartInspect;

namespace TallaRen.Timex.Shared.CommonClasses
{
    public static partial class TimexLog
    {
        private static readonly Lazy<Session> UserSession = new Lazy<Session>(() => Inspector.Value.AddSession("User"));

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
