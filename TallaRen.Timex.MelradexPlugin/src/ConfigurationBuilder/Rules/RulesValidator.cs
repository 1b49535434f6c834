/*
 * Decides whether an element type may be added under a composite by checking rules for that
 * composite and each container reached through Parent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules
{
    internal static class RulesValidator
    {
        private static readonly Dictionary<EType, List<IRule>> Rules;

        static RulesValidator()
        {
            // Every non-interface type in IRule's assembly that implements IRule is created once
            // with its parameterless constructor and grouped by NodeType.
            Rules = typeof(IRule).Assembly.GetTypes()
                .Where(item => typeof(IRule).IsAssignableFrom(item) && !item.IsInterface)
                .Select(item => (IRule) Activator.CreateInstance(item)).GroupBy(item => item.NodeType).ToDictionary(
                    item => item.Key, item => item.ToList());
        }

        public static bool CanAdd(EType type, MelradexComposite composite, MelradexElementsNumbersPool pool = null)
        {
            // A node whose type has no rule makes the answer false; the target node uses
            // CanAddToSelf and its ancestors use CanAddToChild.
            return composite.Expand(item => item.Parent as MelradexComposite).All(item =>
                Rules.ContainsKey(item.Type) && Rules[item.Type].TrueForAll(rule =>
                    item == composite ? rule.CanAddToSelf(type, composite, pool) : rule.CanAddToChild(type, item, pool)));
        }
    }
}
