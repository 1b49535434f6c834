using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    internal sealed partial class AccessControlPanelRule : IRule
    {
        public EType NodeType => EType.AccessControlPanel;

        public bool CanAddToChild(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool)
        {
            // ТК это не трогаем пуллы номеров, нам не важно сколько их есть у текущей КПмы, нам важно что в целом они есть
            return pool == null || pool.HasAnyNumber(type);
        }
    }
}
