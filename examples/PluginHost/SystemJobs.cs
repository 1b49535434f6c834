/*
 * Maps the command names of a system plugin onto work done on the plugin type and a stored element
 * tree. Run handles the store-only and whole-system commands in a switch. Any other command is
 * looked up in a table of element jobs, and each job casts the named element to the interface it
 * needs. Jobs that need a running plugin go through RunInLifecycle, which hooks Ctrl+C to a
 * cancellation token. Afterwards it copies the element settings and the plugin's connection
 * settings back into the store and saves it. Every job creates its own plugin instance and shares
 * the one store.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;

namespace PluginHost
{
    /// <summary>
    /// The jobs of a system plugin. Every job but add, time-zone and the controls runs in the
    /// plugin's life cycle: connection settings, the system's time zone, FillElements, OnStart, the
    /// job, OnStop; then what the elements hold is stored in the data file.
    /// </summary>
    internal sealed class SystemJobs
    {
        private readonly Type pluginType;
        private readonly TextWriter output;
        private readonly SystemStore store;
        /// <summary>
        /// This maps element command names to jobs. Each job gets the target container, the
        /// arguments that follow the element name, and the lifetime of the running plugin.
        /// </summary>
        private readonly Dictionary<string, Action<ElementContainer, IList<string>, LifetimeInfo>> elementJobs;

        public SystemJobs(Type pluginType, SystemStore store, TextWriter output)
        {
            this.pluginType = pluginType;
            this.store = store;
            this.output = output;
            // As throws a HostException naming the element when the element lacks the interface,
            // so an unsupported command fails before the plugin is called. For events, the
            // optional start time is parsed in the invariant culture, and a time that carries an
            // offset is converted to UTC; without one, the start is the current UTC time. Impulse
            // passes null when no number is given. Record-time-lapse turns its argument into
            // seconds, so "30" becomes a 30-second span.
            this.elementJobs = new Dictionary<string, Action<ElementContainer, IList<string>, LifetimeInfo>>
            {
                ["events"] = (c, a, l) => this.output.WriteLine($"{As<ICollectEvents>(c).GetEvents(c, a.Count > 0 ? DateTime.Parse(a[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) : DateTime.UtcNow, this.store.TimeZone, l).Count()} events returned"),
                ["realtime"] = (c, a, l) => this.Realtime(As<IRealtime>(c), c, l.Canceler),
                ["status"] = (c, a, l) => As<IStatusWithChildren>(c).UpdateStatus(c, l.Canceler),
                ["restart"] = (c, a, l) => As<IRestart>(c).Restart(c, l),
                ["synchronize-time"] = (c, a, l) => As<ISynchronizeTime>(c).SynchronizeTime(c, l),
                ["reconfigure"] = (c, a, l) => As<IReconfigure>(c).Reconfigure(c, l),
                ["clear-alarms"] = (c, a, l) => As<IClearAlarms>(c).ClearAlarms(c, l),
                ["open-door"] = (c, a, l) => As<IOpenDoor>(c).OpenDoor(c, l),
                ["close-door"] = (c, a, l) => As<ICloseDoor>(c).CloseDoor(c, l),
                ["block-door"] = (c, a, l) => As<IBlockDoor>(c).BlockDoor(c, l),
                ["unblock-door"] = (c, a, l) => As<IUnblockDoor>(c).UnblockDoor(c, l),
                ["activate"] = (c, a, l) => As<IActivate>(c).Activate(c, l),
                ["deactivate"] = (c, a, l) => As<IDeactivate>(c).Deactivate(c, l),
                ["turn-on-output"] = (c, a, l) => As<IActivateOutputs>(c).TurnOnOutput(c, l),
                ["turn-off-output"] = (c, a, l) => As<IActivateOutputs>(c).TurnOffOutput(c, l),
                ["impulse"] = (c, a, l) => As<IImpulse>(c).Impulse(c, a.Count > 0 ? int.Parse(a[0]) : (int?)null, l),
                ["import-data"] = (c, a, l) => As<IImportData>(c).ImportData(c, Argument(a, 0, "settings"), l),
                ["import-veins"] = (c, a, l) => this.output.WriteLine(As<IImportVeins>(c).ImportVeins(c, int.Parse(Argument(a, 0, "pin")), int.Parse(Argument(a, 1, "finger")), l)),
                ["update-firmware"] = (c, a, l) => this.UpdateFirmware(As<IUpdateFirmware>(c), c, a, l),
                ["record"] = (c, a, l) => this.output.WriteLine(As<IRecord>(c).Record(c, l)),
                ["stop-record"] = (c, a, l) => As<IRecord>(c).StopRecord(c, l),
                ["record-time-lapse"] = (c, a, l) => this.output.WriteLine(As<IRecordInTimeLapse>(c).RecordInTimeLapse(c, TimeSpan.FromSeconds(int.Parse(Argument(a, 0, "seconds"))), l)),
                ["play-online-video"] = (c, a, l) => Program.ShowInWindow(As<IPlayOnlineVideo>(c).PlayOnlineVideo(c), c.Name),
                ["play-archive-video"] = (c, a, l) => Program.ShowInWindow(As<IPlayArchiveVideo>(c).PlayArchiveVideo(c, Argument(a, 0, "record")), c.Name),
            };
        }

        /// <summary>
        /// Run always returns 0; every failure surfaces as an exception, most of them
        /// HostException.
        /// </summary>
        public int Run(string command, IList<string> arguments)
        {
            switch (command)
            {
                case "add":
                    this.Add(arguments);
                    return 0;
                case "time-zone":
                    // FindSystemTimeZoneById throws for an id this machine does not know, and it
                    // does so before the store is changed.
                    this.store.TimeZone = TimeZoneInfo.FindSystemTimeZoneById(Argument(arguments, 0, "time zone"));
                    // Read back before it is kept: a zone that its serialized form does not give back is refused.
                    this.output.WriteLine($"Time zone {this.store.TimeZone.Id} kept.");
                    this.store.Save();
                    return 0;
                case "test-connection":
                    // A given connection string replaces the stored one before CreatePlugin runs,
                    // so the test uses it, and it stays in the store afterwards.
                    if (arguments.Count > 0)
                        this.store.System.ConnectionSettings = arguments[0];
                    // Because fillElements is false, the test needs no element tree and also works
                    // for a store that has no root yet.
                    this.RunInLifecycle((plugin, root, lifetime) => plugin.TestConnection(lifetime.Canceler), fillElements: false);
                    this.output.WriteLine("Connection is fine.");
                    return 0;
                case "settings-control":
                    this.SettingsControl(arguments);
                    return 0;
                case "identification-tab":
                    IdentificationTabJob.Run(this.pluginType, arguments, this.output);
                    return 0;
                case "elements":
                    // The empty job still runs FillElements, OnStart and OnStop, then prints the
                    // resulting tree.
                    this.RunInLifecycle((plugin, root, lifetime) => { });
                    return 0;
                case "search":
                    // Search and configuration use a plugin outside the life cycle, and that
                    // plugin is disposed as soon as the call returns.
                    using (var plugin = this.CreatePlugin())
                        this.output.WriteLine(SearchAndConfiguration.Search(plugin, arguments));
                    return 0;
                case "configuration":
                    using (var plugin = this.CreatePlugin())
                        SearchAndConfiguration.Configure(plugin, this.store, arguments, this.output);
                    return 0;
                case "read-configuration":
                    this.RunInLifecycle((plugin, root, lifetime) => plugin.ReadConfiguration(root, lifetime));
                    return 0;
                case "synchronize-configuration":
                    this.RunInLifecycle((plugin, root, lifetime) => plugin.SynchronizeConfiguration(root, lifetime));
                    return 0;
                case "finalize":
                    this.RunInLifecycle((plugin, root, lifetime) => plugin.FinalizePlugin(root));
                    return 0;
            }
            // Only commands not handled by the switch reach here; each of them needs the element
            // name as the first argument.
            if (!this.elementJobs.TryGetValue(command, out var job))
                throw new HostException($"Unknown command '{command}'.{Environment.NewLine}{Program.Usage}");
            var name = Argument(arguments, 0, "element");
            // Only realtime reads a second argument, its run time in seconds, which becomes the
            // canceler's limit; "realtime Door1 30" gives a 30-second limit.
            var limit = command == "realtime" ? TimeSpan.FromSeconds(int.Parse(Argument(arguments, 1, "seconds"))) : (TimeSpan?)null;
            // Find runs inside the job, after FillElements, so the container already holds the
            // element object the plugin made.
            this.RunInLifecycle((plugin, root, lifetime) => job(this.Find(name), arguments.Skip(1).ToList(), lifetime), limit: limit);
            return 0;
        }

        private void Add(IList<string> arguments)
        {
            // A parent of "-" adds a root; any other value is looked up by id, element id or name.
            var parent = Argument(arguments, 0, "parent") == "-" ? null : this.Find(arguments[0]);
            var type = (EType)Enum.Parse(typeof(EType), Argument(arguments, 1, "type"), true);
            // A hand-added element gets a new GUID as its element id, and the optional fourth
            // argument becomes its settings.
            var container = this.store.Add(parent, type, Argument(arguments, 2, "name"), Guid.NewGuid().ToString(), arguments.Count > 3 ? arguments[3] : null);
            this.store.Save();
            this.output.WriteLine($"Added {container.Name} ({container.Type}) id {container.Id}");
        }

        private void SettingsControl(IList<string> arguments)
        {
            using (var plugin = this.CreatePlugin())
            {
                // The first argument is "connection", "import", or the name of an element whose
                // settings control is shown.
                var what = Argument(arguments, 0, "control");
                if (what == "connection")
                {
                    var appearance = arguments.Count > 1 ? (EAppearanceType)Enum.Parse(typeof(EAppearanceType), arguments[1], true) : EAppearanceType.Default;
                    var control = plugin.GetConnectionSettingsControl(appearance) ?? throw new HostException("The plugin has no connection settings control.");
                    // The control opens with the stored settings only when some exist; otherwise
                    // it shows what the plugin gives it.
                    if (this.store.System.ConnectionSettings != null)
                        control.SetSettings(this.store.System.ConnectionSettings);
                    Program.ShowInWindow(control, "Connection");
                    // A control that edits the plugin's own settings object gives nothing back;
                    // the plugin then holds what the user entered.
                    this.store.System.ConnectionSettings = control.GetSettings() ?? plugin.GetConnectionSettings();
                }
                else if (what == "import")
                {
                    // Import fills the elements so the chosen container holds an element object;
                    // its settings are printed and not stored, so this path returns before saving.
                    plugin.FillElements(this.Root);
                    var control = As<IImportData>(this.Find(Argument(arguments, 1, "element"))).GetSettingsControl();
                    Program.ShowInWindow(control, "Import");
                    this.output.WriteLine(control.GetSettings());
                    return;
                }
                else
                {
                    var container = this.Find(what);
                    var control = plugin.GetSettingsControl(container.Type) ?? throw new HostException($"{container.Type} has no settings control.");
                    control.SetSettings(container.Settings);
                    Program.ShowInWindow(control, container.Name);
                    // The edited settings are written to the container's Xpo record before the
                    // store is saved below.
                    container.Xpo.UISharedSettings = control.GetSettings();
                }
                this.store.Save();
                this.output.WriteLine("Settings kept.");
            }
        }

        private void RunInLifecycle(Action<IPlugin, ElementContainer, LifetimeInfo> job, bool fillElements = true, TimeSpan? limit = null)
        {
            using (var cancellation = new CancellationTokenSource())
            using (var plugin = this.CreatePlugin())
            {
                // Ctrl+C cancels the token instead of ending the process, so the job can stop and
                // the results can still be saved. The handler is removed in the finally block even
                // when the job throws.
                ConsoleCancelEventHandler onCancel = (sender, e) => { e.Cancel = true; cancellation.Cancel(); };
                Console.CancelKeyPress += onCancel;
                // The limit goes to the canceler together with the token, and the lifetime also
                // carries the output writer to the plugin.
                var lifetime = new LifetimeInfo(new Canceler(cancellation.Token, limit), this.output);
                // Without filling, the root may be null, as for test-connection on an empty store.
                var root = fillElements ? this.Root : this.store.Root;
                // If any step here throws, only the handler removal runs; nothing after the
                // finally block runs, including Save.
                try
                {
                    if (fillElements)
                    {
                        plugin.FillElements(root);
                        plugin.OnStart(root);
                    }
                    job(plugin, root, lifetime);
                    // AddCompositeChildren runs after the job, so children that a composite
                    // reports after the job get containers before OnStop is called.
                    if (fillElements)
                    {
                        this.AddCompositeChildren(root);
                        plugin.OnStop(root);
                    }
                }
                finally
                {
                    Console.CancelKeyPress -= onCancel;
                }
                // A system with no connection settings yet keeps none, so that its connection control shows its defaults.
                if (this.store.System.ConnectionSettings != null)
                    this.store.System.ConnectionSettings = plugin.GetConnectionSettings();
                // Each container takes its settings from its element, including anything a job
                // such as ReadConfiguration changed, and then the tree is printed.
                if (root != null)
                {
                    root.SelfWithChildren().Cast<ElementContainer>().ToList().ForEach(item => item.TakeSettingsFromElement(this.store.OperationTypes));
                    this.PrintTree(root, string.Empty);
                }
                this.store.Save();
            }
        }

        private IPlugin CreatePlugin()
        {
            // Passing true lets Activator use a non-public constructor. Each call makes a new
            // instance, so nothing in the plugin carries over between jobs.
            var plugin = (IPlugin)Activator.CreateInstance(this.pluginType, true);
            if (this.store.System.ConnectionSettings != null)
                plugin.SetConnectionSettings(this.store.System.ConnectionSettings);
            plugin.SetTimeZone(this.store.TimeZone);
            return plugin;
        }

        /// <summary>
        /// An element that makes its children itself gets a container for each new one, and its
        /// known children take the elements it made now.
        /// </summary>
        private void AddCompositeChildren(ElementContainer container)
        {
            if (container.Element is IComposite composite)
                foreach (var child in composite.GetChildren().ToList())
                {
                    // Children are matched by element id, so a child already stored keeps its
                    // container and is not added twice.
                    var known = container.Children.FirstOrDefault(item => item.ElementId == child.Id);
                    (known ?? this.store.Add(container, child.Type, child.Name, child.Id, child.GetSettings())).Element = child;
                }
            // The recursion runs after the new containers are added, so those children are visited
            // as well.
            container.Children.ForEach(this.AddCompositeChildren);
        }

        private void Realtime(IRealtime element, ElementContainer container, ICanceler canceler)
        {
            try
            {
                // The loop polls until cancellation, calling ThrowIfCancellationRequested(1000)
                // between polls. The OperationCanceledException is caught, so running out of time
                // or pressing Ctrl+C ends the loop and the life cycle goes on to OnStop.
                while (!canceler.IsCancellationRequested)
                {
                    this.output.WriteLine($"{DateTime.Now:HH:mm:ss} {element.GetRealtimeEvents(container, this.store.TimeZone, canceler).Count()} events");
                    canceler.ThrowIfCancellationRequested(1000);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void UpdateFirmware(IUpdateFirmware element, ElementContainer container, IList<string> arguments, LifetimeInfo lifetime)
        {
            // Argument checks that the file name is present before File.ReadAllBytes reads that
            // same path; the version and the model are required as well.
            var firmware = new DeviceFirmwareInfo
            {
                FileName = Argument(arguments, 0, "file"),
                FirmwareData = File.ReadAllBytes(arguments[0]),
                Version = Argument(arguments, 1, "version"),
                DeviceModel = Argument(arguments, 2, "model"),
            };
            // CheckFirmware must accept the image before UpdateFirmware is called.
            if (!element.CheckFirmware(container, firmware))
                throw new HostException($"The firmware is not for {element.GetFirmwareId()}.");
            element.UpdateFirmware(container, firmware, lifetime);
        }

        /// <summary>
        /// Root throws instead of returning null, so every job that needs elements fails with a
        /// hint to add the root first.
        /// </summary>
        private ElementContainer Root => this.store.Root ?? throw new HostException("The system has no elements yet: add its root first.");

        private ElementContainer Find(string name)
        {
            // The first container in SelfWithChildren order that matches by store id, element id
            // or name wins, so of two elements with the same name, the earlier one is found.
            return this.Root.SelfWithChildren().Cast<ElementContainer>()
                .FirstOrDefault(item => item.Id == name || item.ElementId == name || item.Name == name)
                ?? throw new HostException($"No element '{name}'.");
        }

        private void PrintTree(ElementContainer container, string indent)
        {
            // An element that has not been filled has no element object and shows "-" as its
            // status.
            this.output.WriteLine($"{indent}{container.Name} ({container.Type}) id {container.Id}, status {container.Element?.Status.ToString() ?? "-"}, {container.SynchronizationStatus}");
            container.Children.ForEach(child => this.PrintTree(child, indent + "  "));
        }

        private static T As<T>(ElementContainer container) where T : class
        {
            // The message names both the element and the missing interface, for example "has no
            // IOpenDoor".
            return container.Element as T ?? throw new HostException($"{container.Name} ({container.Type}) has no {typeof(T).Name}.");
        }

        private static string Argument(IList<string> arguments, int index, string name)
        {
            // A missing argument is reported by its name, so index 1 with the name "seconds" gives
            // "The seconds is missing."
            return arguments.Count > index ? arguments[index] : throw new HostException($"The {name} is missing.");
        }
    }
}
