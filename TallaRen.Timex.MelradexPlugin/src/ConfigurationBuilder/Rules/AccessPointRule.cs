/*
 * Sets what an access point may hold directly: one lock, one exit button and one door sensor, plus
 * at most two readers. Any other type is refused. It places no limit on what its descendants
 * receive.
 */
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    internal sealed class AccessPointRule : IRule
    {
        public EType NodeType => EType.AccessPoint;

        private const int MaxReadersCountInAccessPoint = 2;

        public bool CanAddToChild(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            return true;
        }

        public bool CanAddToSelf(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            switch (type)
            {
                case EType.DoorSensor:
                case EType.ExitButton:
                case EType.Lock:
                    return currentComposite.Children.All(item => item.Type != type);
                case EType.Reader:
                    // Existing readers are counted, so a third reader is rejected.
                    return currentComposite.Children.Count(item => item.Type == type) < MaxReadersCountInAccessPoint;
                default:
                    return false;
            }
        }
    }
}
