/*
 * Logon takes a user name and password and returns a string; the other members act on a session
 * string.
 */
namespace TallaRen.Timex.SDKInternal.Interfaces
{
    public interface ISdkUserProvider
    {
        void CheckSession(string session);
        void Logout(string session);
        string Logon(string userName, string password);
        string GetOperatorName(string session);
    }
}
