/*
 * A reader accepts only a registration point, and only while it has no children, so it never gets
 * a second one. Its descendants are not limited.
 */
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    internal sealed class ReaderRule : IRule
    {
        public EType NodeType => EType.Reader;

        public bool CanAddToChild(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            return true;
        }

        public bool CanAddToSelf(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            return type == EType.RegistrationPoint && currentComposite.Children.IsEmpty();
        }
    }
}
