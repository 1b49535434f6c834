/*
 * Runs the plugin host from the command line. Arguments ending in .dll or .exe, wherever they
 * stand, name the assemblies to search, and the rest give the data file, plugin and command. Run
 * builds the plugin catalog, then tries the plugin name as a system plugin, an operation type and
 * a trigger type in that order, and hands the command and its arguments to the first match. The
 * exit code is 2 for a wrong command line or unknown plugin, 1 for any other exception, and
 * otherwise whatever the job returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo.DB;

namespace PluginHost
{
    /// <summary>
    /// The host's part for plugins, which the product's own host would do: finds the plugins of
    /// the given assemblies, gives them element containers, cancel and progress, and runs one job
    /// per command.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// A verbatim string, so its line breaks and indentation print exactly as written.
        /// </summary>
        internal const string Usage =
@"PluginHost [assembly.dll ...] <data-file> <plugin> <command> [arguments]

  assembly.dll  assemblies to search for plugins (without any: those next to PluginHost.exe)
  data-file     the data model's store, where systems and their elements are kept between runs
  plugin        a system plugin's name, id or class name, or a trigger or operation type

System plugin commands (an element is given by its id, element id or name):
  add <parent|-> <type> <name> [settings]  add an element (the system's root first, with -)
  test-connection [connection-settings]    store the settings if given, then test them
  time-zone <zone-id>                      keep the system's time zone (without one: the computer's)
  settings-control connection [appearance] show the connection control, keep what it gives
  settings-control <element>               show the element's settings control, keep them
  settings-control import <element>        show the import control, print its settings
  search [search-settings]                 search for devices (without settings: in the plugin's search control)
  configuration [appearance]               show the configuration control, add the elements it gives
  identification-tab <pin> [sensor image ...]  show the employee identification tab for the employee
                                           (the images are laid on that MSO sensor first), keep the employee
  elements                                 fill the elements and print the tree
  read-configuration | synchronize-configuration
  finalize                                 the plugin's last job for the system (before it is removed)
  events <element> [load-to]               collect the stored events up to a time (UTC)
  realtime <element> <seconds>             poll realtime events for that long
  status <element>                         update the status of the element and its children
  restart | synchronize-time | reconfigure | clear-alarms <element>
  open-door | close-door | block-door | unblock-door <element>
  activate | deactivate | turn-on-output | turn-off-output <element>
  impulse <element> [duration]
  import-data <element> <settings>
  import-veins <element> <pin> <finger>
  update-firmware <element> <file> <version> <model>
  record | stop-record <element>
  record-time-lapse <element> <seconds>
  play-online-video <element> | play-archive-video <element> <record>

Trigger and operation commands:
  settings-control [settings]              show the UI plugin's control, print its settings
  check <settings>                         fill the trigger's state once and print it
  execute <settings> [result ...]          run the operation with the trigger's results";

        /// <summary>
        /// Plugin controls are shown through Windows Forms, which needs the main thread in a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>
        /// Takes the writer as a parameter so that everything, usage and errors included, goes to
        /// the same output.
        /// </summary>
        public static int Run(string[] args, TextWriter output)
        {
            // A data file or plugin name ending in .dll or .exe would land in this list, so those
            // two arguments must not end that way.
            var assemblies = args.Where(IsAssemblyPath).ToList();
            var rest = args.Where(arg => !IsAssemblyPath(arg)).ToList();
            // The catalog is built before the argument count is checked, so the usage text can
            // list the plugins found.
            var catalog = new PluginCatalog(PluginCatalog.LoadAssemblies(assemblies));
            if (rest.Count < 3)
            {
                output.WriteLine(Usage);
                PrintPlugins(catalog, output);
                return 2;
            }

            try
            {
                // System plugins are looked up first, so a name that also matches an operation or
                // trigger type runs the system plugin; the store is disposed after the job
                // returns.
                var systemPlugin = catalog.FindSystemPlugin(rest[1]);
                if (systemPlugin != null)
                    using (var store = new SystemStore(rest[0], catalog.SystemPlugins[systemPlugin]))
                        return new SystemJobs(systemPlugin, store, output).Run(rest[2], rest.Skip(3).ToList());
                // Triggers and operations read the data model from the store the data file keeps.
                InMemoryDataStore.Default.Open(rest[0]);
                // Matching is exact and case-sensitive against each factory's type names, and
                // operation factories are tried before trigger factories.
                var operations = catalog.OperationFactories.FirstOrDefault(factory => factory.GetTypes().Contains(rest[1]));
                if (operations != null)
                    return RuleJobs.Run(operations, rest[1], rest[2], rest.Skip(3).ToList(), output);
                var triggers = catalog.TriggerFactories.FirstOrDefault(factory => factory.GetTypes().Contains(rest[1]));
                if (triggers != null)
                    return RuleJobs.Run(triggers, rest[1], rest[2], rest.Skip(3).ToList(), output);
                output.WriteLine($"No plugin '{rest[1]}'.");
                PrintPlugins(catalog, output);
                return 2;
            }
            catch (HostException e)
            {
                // A wrong command line prints only its message; any other failure prints the whole
                // exception with its stack trace and exits with 1.
                output.WriteLine(e.Message);
                return 2;
            }
            catch (Exception e)
            {
                output.WriteLine($"Failed: {e}");
                return 1;
            }
        }

        /// <summary>
        /// Shows a plugin's control in a window until the user closes it.
        /// </summary>
        internal static void ShowInWindow(Control control, string title)
        {
            // Application.Run blocks until the window is closed; disposing the form then disposes
            // the control too, since it is among the form's controls.
            using (var form = new Form { Text = title, Width = 800, Height = 600 })
            {
                // Filling the form makes the control resize with the window.
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                Application.Run(form);
            }
        }

        /// <summary>
        /// Lists the system plugins with name, group, id and class name, then every operation and
        /// trigger type the factories report.
        /// </summary>
        private static void PrintPlugins(PluginCatalog catalog, TextWriter output)
        {
            output.WriteLine();
            output.WriteLine("Plugins found:");
            foreach (var plugin in catalog.SystemPlugins)
                output.WriteLine($"  {plugin.Value.Name} ({plugin.Value.Group}, {plugin.Value.Id}, {plugin.Key.Name})");
            foreach (var type in catalog.OperationFactories.SelectMany(factory => factory.GetTypes()))
                output.WriteLine($"  {type} (operation)");
            foreach (var type in catalog.TriggerFactories.SelectMany(factory => factory.GetTypes()))
                output.WriteLine($"  {type} (trigger)");
        }

        /// <summary>
        /// The suffix check ignores case, so PLUGIN.DLL counts as well.
        /// </summary>
        private static bool IsAssemblyPath(string arg)
        {
            return arg.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A wrong command line: the message says what is wrong.
    /// </summary>
    internal sealed class HostException : Exception
    {
        public HostException(string message)
            : base(message)
        {
        }
    }
}
