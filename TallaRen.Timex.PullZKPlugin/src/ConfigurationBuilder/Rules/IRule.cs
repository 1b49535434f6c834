using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules
{
    /// <summary>
    /// What a node of one type lets the configuration add: to itself (CanAddToSelf), and anywhere
    /// below it (CanAddToChild). RulesValidator finds every rule by this interface.
    /// </summary>
    internal interface IRule
    {
        EType NodeType { get; }

        bool CanAddToChild(EType type, PullZKComposite currentComposite);

        bool CanAddToSelf(EType type, PullZKComposite currentComposite, ElementsPool pool);
    }
}
