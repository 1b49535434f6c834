using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    /// <summary>
    /// What a node of one type of the configuration tree allows: an element of a type directly under
    /// it (CanAddToSelf), or anywhere below it (CanAddToChild). A pool, when given, also has to have a
    /// free number for the element.
    /// </summary>
    internal interface IRule
    {
        EType NodeType { get; }

        bool CanAddToSelf(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool);

        bool CanAddToChild(EType type, MelradexComposite currentComposite, MelradexElementsNumbersPool pool);
    }
}
