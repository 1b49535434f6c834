/*
 * Contract for session upkeep: Update and Remove take a session, OnDied reports a string, and
 * UpdateFunction runs a delegate on a TimexUnitOfWork for a session and user.
 */
using TallaRen.Timex.Common.Others;
using System;

namespace TallaRen.Timex.SDKInternal.Interfaces
{
    public interface IHeartBeatChecker
    {
        event Action<string> OnDied;
        void Update(string session);
        T UpdateFunction<T>(string session, string userName, Func<TimexUnitOfWork, T> func);
        void UpdateFunction(string session, string userName, Action<TimexUnitOfWork> action);
        void Remove(string session);
    }
}
