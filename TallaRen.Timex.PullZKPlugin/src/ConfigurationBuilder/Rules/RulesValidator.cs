/*
 * Decides whether an element of a type may go under a node by asking every rule for the node and
 * for each of its ancestors.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules
{
    internal static class RulesValidator
    {
        private static readonly Dictionary<EType, List<IRule>> Rules;

        static RulesValidator()
        {
            // Creates one instance of every non-interface IRule type in the assembly and groups
            // the instances by NodeType. Each such type needs a public parameterless constructor.
            Rules = typeof(IRule).Assembly.GetTypes()
                .Where(item => typeof(IRule).IsAssignableFrom(item) && !item.IsInterface)
                .Select(item => (IRule)Activator.CreateInstance(item))
                .GroupBy(item => item.NodeType)
                .ToDictionary(item => item.Key, item => item.ToList());
        }
        public static bool CanAdd(EType type, PullZKComposite composite,ElementsPool pool)
        {
            // A level whose type has no rules blocks the add. The target node is checked with
            // CanAddToSelf, and its ancestors with CanAddToChild.
            return composite
                .Expand(item => item.Parent as PullZKComposite)
                .All(item => Rules.ContainsKey(item.Type) &&
                             Rules[item.Type]
                                .TrueForAll(rule => (item == composite) ? rule.CanAddToSelf(type, composite, pool) : rule.CanAddToChild(type, item)));
        }
    }
}
