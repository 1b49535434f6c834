/*
 * Runs one rule-engine plugin for a single command and writes the outcome to the given writer; the
 * plugin is picked by its type name from a factory. The settings-control command goes through the
 * factory's UI provider and shows the plugin's control in a window. The check and execute commands
 * go through the service provider, which is started on its own event-loop scheduler. That provider
 * wraps the single trigger or operation call in BeginCheck and EndCheck. On every path that does
 * not throw, the plugin is handed back with TakeAway before the provider is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Windows.Forms;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;

namespace PluginHost
{
    /// <summary>
    /// The jobs of a trigger or an operation of the rule engine, done as the service and the
    /// settings screen do them.
    /// </summary>
    internal static class RuleJobs
    {
        public static int Run<T>(IFactory<T> factory, string type, string command, IList<string> arguments, TextWriter output)
        {
            if (command == "settings-control")
            {
                // The settings screen's plugins follow the data model on the UI thread they are made on.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (var provider = factory.GetUIProvider())
                {
                    var plugin = provider.Get(type);
                    // When a first argument is given, it is the settings the control opens with;
                    // otherwise SetSettings is not called at all.
                    if (arguments.Count > 0)
                        plugin.SetSettings(arguments[0]);
                    Program.ShowInWindow(plugin.GetControl(), type);
                    // The settings are read only after ShowInWindow returns, so the printed text
                    // holds what was entered in the control.
                    output.WriteLine(plugin.GetSettings());
                    provider.TakeAway(plugin);
                }
                return 0;
            }
            if (command != "check" && command != "execute")
                throw new HostException($"Unknown command '{command}'.{Environment.NewLine}{Program.Usage}");
            // Check and execute both need the settings as the first argument, even for a plugin
            // that does not use them.
            if (arguments.Count == 0)
                throw new HostException("The settings are missing.");

            using (var scheduler = new EventLoopScheduler())
            using (var manager = factory.GetServiceProvider())
            {
                manager.Init(scheduler);
                var plugin = manager.Get(type);
                (plugin as ISettings)?.SetSettings(arguments[0]);
                manager.BeginCheck();
                // A type and command that do not match, such as check on an operation, throw
                // before EndCheck and TakeAway run; the using blocks still dispose the provider
                // and the scheduler.
                if (plugin is Trigger trigger && command == "check")
                {
                    var state = new TriggerState();
                    trigger.FillTriggerState(state);
                    output.WriteLine(state.IsTriggered ? "Triggered" : "Not triggered");
                    state.ResultData.ForEach(output.WriteLine);
                }
                else if (plugin is IOperation operation && command == "execute")
                {
                    // The arguments after the settings go to the operation, and both identifiers
                    // are fresh GUIDs on each run.
                    operation.Execute(DateTime.UtcNow, Guid.NewGuid().ToString(), arguments.Skip(1).ToList(), Guid.NewGuid());
                    output.WriteLine("Executed");
                }
                else
                    throw new HostException($"{type} is no {(command == "check" ? "trigger" : "operation")}.");
                manager.EndCheck();
                manager.TakeAway(plugin);
            }
            return 0;
        }
    }
}
