/*
 * Issues and checks SDK session tokens in memory. Logon maps a new GUID, written as 32 hex digits
 * without dashes, to the user name and ignores the password. Logout forgets the token, and
 * GetOperatorName and CheckSession throw AuthenticationException for a null or unknown token.
 */
using System;
using System.Collections.Concurrent;
using System.Security.Authentication;
using TallaRen.Timex.SDKInternal.Interfaces;

namespace TallaRen.Timex.SDKInternal.Common
{
    /// <summary>
    /// The sessions of the SDK service's users. No operator store exists here, so every user name is let in.
    /// </summary>
    public sealed class TimexSdkUserProvider : ISdkUserProvider
    {
        private readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();

        public string Logon(string userName, string password)
        {
            var session = Guid.NewGuid().ToString("N");
            this.sessions[session] = userName;
            return session;
        }

        public void Logout(string session)
        {
            this.sessions.TryRemove(session, out _);
        }

        public void CheckSession(string session)
        {
            // Checking a session is just a lookup whose name result is thrown away.
            this.GetOperatorName(session);
        }

        public string GetOperatorName(string session)
        {
            if (session == null || !this.sessions.TryGetValue(session, out var userName))
                throw new AuthenticationException("Unknown session");
            return userName;
        }
    }
}
