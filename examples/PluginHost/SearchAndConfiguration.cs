/*
 * Calls plugin methods that are found by name through reflection. One path is a device search,
 * which first asks the user for its settings when none are given. The other is a configuration
 * editor whose tree of configuration nodes is added to an empty system store and then saved. Both
 * paths go through Call, which looks up a public method by name and passes on the exception the
 * plugin itself raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;

namespace PluginHost
{
    /// <summary>
    /// The host's calls of the plugin members that no interface declares, by their names: a device
    /// search (Search, GetSearchingControl) and the configuration editor (GetConfigurationControl,
    /// GetConfiguration), whose configuration becomes the system's elements.
    /// </summary>
    internal static class SearchAndConfiguration
    {
        public static string Search(IPlugin plugin, IList<string> arguments)
        {
            // Without an argument, the search settings come from the searching control the user
            // fills in; an argument skips that window.
            var settings = arguments.Count > 0 ? arguments[0] : null;
            if (settings == null)
            {
                var control = (SearchingControl)Call(plugin, "GetSearchingControl");
                Program.ShowInWindow(control, "Search");
                settings = control.GetSettings();
            }

            // The canceler is built on CancellationToken.None, which never signals, so nothing on
            // the host side cancels the search.
            return (string)Call(plugin, "Search", settings, new Canceler(CancellationToken.None, null));
        }

        public static void Configure(IPlugin plugin, SystemStore store, IList<string> arguments, TextWriter output)
        {
            // Configuration only fills an empty store, because the tree below is added starting
            // from a root with no parent.
            if (store.Root != null)
                throw new HostException("The system has elements already.");
            // The optional first argument names an EAppearanceType member, matched
            // case-insensitively, so "default" gives Default; an unknown name makes Enum.Parse
            // throw.
            var appearance = arguments.Count > 0 ? (EAppearanceType)Enum.Parse(typeof(EAppearanceType), arguments[0], true) : EAppearanceType.Default;
            var control = (SettingsControl)Call(plugin, "GetConfigurationControl", null, appearance);
            Program.ShowInWindow(control, "Configuration");
            Add(store, null, (ConfigurationContainer)Call(plugin, "GetConfiguration", control.GetSettings()), output);
            store.Save();
        }

        private static void Add(SystemStore store, ElementContainer parent, ConfigurationContainer node, TextWriter output)
        {
            // The walk is depth-first: each node is added before its children, so every child's
            // parent container already exists when the child is added.
            var container = store.Add(parent, node.Type, node.Name, node.ElementId, node.Settings);
            output.WriteLine($"Added {container.Name} ({container.Type}) id {container.Id}");
            node.Children.ForEach(child => Add(store, container, child, output));
        }

        private static object Call(IPlugin plugin, string name, params object[] arguments)
        {
            // GetMethod with only a name searches public methods, and it throws
            // AmbiguousMatchException if the plugin type has more than one method of that name.
            var method = plugin.GetType().GetMethod(name) ?? throw new HostException($"The plugin has no {name}.");
            try
            {
                return method.Invoke(plugin, arguments);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // Rethrowing the inner exception lets callers see the exception type the plugin
                // raised rather than TargetInvocationException.
                throw e.InnerException;
            }
        }
    }
}
