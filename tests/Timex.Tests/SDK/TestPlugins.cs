/*
 * Plugins that let host tests observe discovery and dispatch. TestSystemPlugin gives every
 * container in a tree a TestDoorElement built from that container's own settings and service
 * settings, and TestConnection accepts only the connection "secret". The door keeps its count of
 * openings in its settings and adds one to a run count each time it is constructed. A host that
 * stores GetSettings and GetServiceSettings and rebuilds the door from them therefore shows both
 * values growing. TestRulePlugins is at once the factory, manager and operation of the rule
 * engine, and it appends what the host calls to the static Calls list. Door polling appends to
 * that same list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.Events;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using UIPlugin = TallaRen.Timex.SDK.GlobalLink.UI.IPlugin;

namespace Timex.Tests.SDK
{
    /// <summary>
    /// A system plugin for driving PluginHost's discovery and dispatch: it registers as the
    /// product's plugins do, puts a door into every container, and needs "secret" as connection.
    /// </summary>
    [ExternalSystemPlugin("Host test system", EGroup.Controller, "5d0c0a4e-2a64-4a48-9f3e-6f1c2b7d9a11")]
    internal sealed class TestSystemPlugin : IPlugin
    {
        /// <summary>
        /// Holds what SetConnectionSettings last received; it stays null until then, and
        /// TestConnection rejects null.
        /// </summary>
        private string connection;

        public void Dispose()
        {
        }

        public void OnStart(IElementContainer root)
        {
        }

        public void OnStop(IElementContainer root)
        {
        }

        public void SetTimeZone(TimeZoneInfo timeZone)
        {
        }

        public void FillElements(IElementContainer root)
        {
            // SelfWithChildren includes the root, so the root gets a door too. Each element takes
            // its container's Settings and ServiceSettings, which lets stored state flow back into
            // a new door.
            root.SelfWithChildren().ToList().ForEach(item => item.Element = new TestDoorElement(item.ElementId, item.Name, item.Type, item.Settings, item.ServiceSettings));
        }

        public SettingsControl GetConnectionSettingsControl(EAppearanceType type) => new SettingsControl();

        public SettingsControl GetSettingsControl(EType type) => null;

        public void SetConnectionSettings(string settings) => this.connection = settings;

        public string GetConnectionSettings() => this.connection;

        public void TestConnection(ICanceler canceler)
        {
            // Any value other than exactly "secret", including null or a different casing, throws
            // ConnectionException.
            if (this.connection != "secret")
                throw new ConnectionException();
        }

        public void SynchronizeConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
        }

        public void ReadConfiguration(IElementContainer root, ILifetimeInfo lifetimeInfo)
        {
        }

        public void FinalizePlugin(IElementContainer root)
        {
        }

        public ECategoryRequiringSynchronization GetCategoriesRequiringSynchronization() => ECategoryRequiringSynchronization.None;
    }

    /// <summary>
    /// A door whose settings are its count of openings: it starts from the count the user set and
    /// holds one more after each opening. Its own state counts the runs it was part of.
    /// </summary>
    internal sealed class TestDoorElement : IElement, IOpenDoor, IRealtime
    {
        private int openings;
        private readonly int runs;

        public TestDoorElement(string id, string name, EType type, string settings, string serviceSettings)
        {
            // A missing service setting gives 1 run and a stored "1" gives 2. GetServiceSettings
            // returns this value, so each rebuild from stored state adds one. A non-numeric value
            // makes int.Parse throw.
            this.runs = serviceSettings == null ? 1 : int.Parse(serviceSettings) + 1;
            this.Id = id;
            this.Name = name;
            this.Type = type;
            // Null settings start at zero openings. With "3" the door starts at three, and after
            // one OpenDoor GetSettings returns "4".
            this.openings = settings == null ? 0 : int.Parse(settings);
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type { get; }

        public EStatus Status { get; set; }

        public void SetSettings(string settings) => this.openings = int.Parse(settings);

        public string GetSettings() => this.openings.ToString();

        public string GetServiceSettings() => this.runs.ToString();

        public void OpenDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.openings++;
            this.Status = EStatus.Ok;
        }

        public IEnumerable<Event> GetRealtimeEvents(IElementContainer elementContainer, TimeZoneInfo pluginTimeZone, ICanceler canceler)
        {
            // Each poll leaves "poll" in the shared list and yields exactly one default Event.
            TestRulePlugins.Calls.Add("poll");
            return new[] { new Event() };
        }
    }

    /// <summary>
    /// A trigger and an operation of the rule engine, exported through MEF as 016's are; they note
    /// what the host calls in Calls.
    /// </summary>
    [Export(typeof(IFactory<IOperation>))]
    [Export(typeof(IFactory<Trigger>))]
    internal sealed class TestRulePlugins : IFactory<IOperation>, IFactory<Trigger>, IPluginManager<IOperation>, IPluginManager<Trigger>, IOperation, ISettings
    {
        /// <summary>
        /// Static, so it is shared by every instance and by every test that uses these plugins.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        private string settings;

        /// <summary>
        /// The two GetTypes differ only in their interface's type argument, so each must be
        /// implemented explicitly.
        /// </summary>
        IEnumerable<string> IFactory<IOperation>.GetTypes() => new[] { "TestOperation" };

        IEnumerable<string> IFactory<Trigger>.GetTypes() => new[] { "TestTrigger" };

        public IPluginProvider<UIPlugin> GetUIProvider() => throw new NotSupportedException();

        IPluginManager<IOperation> IFactory<IOperation>.GetServiceProvider() => this;

        IPluginManager<Trigger> IFactory<Trigger>.GetServiceProvider() => this;

        public void Init(System.Reactive.Concurrency.EventLoopScheduler scheduler) => Calls.Add("init");

        public void BeginCheck() => Calls.Add("begin");

        public void EndCheck() => Calls.Add("end");

        /// <summary>
        /// Every operation type name returns this same object, so the settings given to it are
        /// shared by all operations. Triggers, by contrast, get a new TestTrigger on each request.
        /// </summary>
        IOperation IPluginProvider<IOperation>.Get(string type) => this;

        Trigger IPluginProvider<Trigger>.Get(string type) => new TestTrigger();

        public void TakeAway(IOperation plugin) => Calls.Add("take away");

        public void TakeAway(Trigger plugin) => Calls.Add("take away");

        public void Dispose() => Calls.Add("dispose");

        public void SetSettings(string value) => this.settings = value;

        public void Execute(DateTime timeUTC, string id, IReadOnlyList<string> resultsData, Guid activationIdentity)
        {
            // If the host passes a trigger's result data through, a trigger with settings "a" and
            // this operation with settings "b" record "execute b: found a".
            Calls.Add($"execute {this.settings}: {string.Join(",", resultsData)}");
        }

        private sealed class TestTrigger : Trigger
        {
            private string settings;

            public override void SetSettings(string value) => this.settings = value;

            public override void FillTriggerState(TriggerState triggerState)
            {
                // The trigger fires on every check and adds one entry built from its own settings.
                triggerState.IsTriggered = true;
                triggerState.ResultData.Add("found " + this.settings);
            }

            public override void AfterOperationExecuted(Guid activationIdentity, IReadOnlyList<string> resultData)
            {
            }

            public override void Dispose()
            {
            }
        }
    }
}
