/*
 * Subscribes an operator's address to notification types and unsubscribes it; one Unsubscribe
 * overload takes only the operator name.
 */
using TallaRen.Timex.SDKService.SDKClasses;

namespace TallaRen.Timex.SDKInternal.Interfaces
{
    public interface ICallbackProvider
    {
        void Subscribe(string operatorName, string address, ENotificationType[] types);
        void Unsubscribe(string operatorName);
        void Unsubscribe(string operatorName, string address, ENotificationType[] types);
    }
}
