using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    internal sealed partial class AccessControlPanelRule
    {
        /// <summary>
        /// The panel itself holds access points, inputs and outputs, while a number of their kind is
        /// free.
        /// </summary>
        public bool CanAddToSelf(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            return type.IsAny(EType.AccessPoint, EType.Input, EType.Output) && (pool == null || pool.HasAnyNumber(type));
        }
    }
}
