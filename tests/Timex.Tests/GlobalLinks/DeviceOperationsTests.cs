/*
 * Runs each device operation type of DeviceOperationsGeneralManager through the plugin host
 * against one seeded set of sources and checks the queued operations. It then drives the
 * OpenDoorOperation settings list. The seed has a device Able that supports every operation type
 * and a device Unable that supports none, with an access point and outputs on each. It also has an
 * Unchosen device that is never passed in the settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations;
using TallaRen.Timex.Shared.XPO.Operation;
using TallaRen.Timex.Shared.XPO.Source;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using TallaRen.Timex.Shared.XPO.Source.PunktiDostupa;
using TallaRen.Timex.Shared.XPO.Source.VhodiVihodi;
using Xunit;

namespace Timex.Tests.GlobalLinks
{
    /// <summary>
    /// The 15 device operations: each queues its operation for the chosen sources of its kind whose device
    /// carries it out (terminals, access points with their Oid, outputs with their index or, for an impulse,
    /// their Oid).
    /// </summary>
    public class DeviceOperationsTests : RuleHost
    {
        /// <summary>
        /// door is the Oid of the access point on Able; output is the Oid of the Siren output on
        /// Able.
        /// </summary>
        private int door, output;
        /// <summary>
        /// The Oids of all seven seeded sources, passed as the settings array to every type.
        /// </summary>
        private int[] sources;

        public DeviceOperationsTests()
        {
            Store(uow =>
            {
                var able = new Device1XPO(uow) { Name = "Able" };
                // Adds to Able every enum member whose name ends in Operation, reusing one
                // OperationTypeXPO per type through Type.
                Enum.GetNames(typeof(OperationTypeXPO.ETypes)).Where(name => name.EndsWith("Operation"))
                    .ToList().ForEach(name => able.SupportedOperations.Add(Type(uow, (OperationTypeXPO.ETypes)Enum.Parse(typeof(OperationTypeXPO.ETypes), name))));
                var unable = new Device1XPO(uow) { Name = "Unable" };
                var items = new SourceXPO[]
                {
                    able, unable, new PunktDostupa2XPO(uow) { Name = "Door", Device = able }, new PunktDostupa2XPO(uow) { Name = "Gate", Device = unable },
                    new VihodXPO(uow) { Name = "Siren", Device = able, Index = 3 }, new VihodXPO(uow) { Name = "Loose", Device = able },
                    new VihodXPO(uow) { Name = "Lamp", Device = unable, Index = 1 }
                };
                this.sources = items.Select(item => item.Oid).ToArray();
                (this.door, this.output) = (items[2].Oid, items[4].Oid);
                // Supports RestartOperation but is absent from sources, so it must receive
                // nothing.
                new Device1XPO(uow) { Name = "Unchosen" }.SupportedOperations.Add(Type(uow, OperationTypeXPO.ETypes.RestartOperation));
            });
        }

        [Fact]
        public void EachTypeQueuesItsOperationOnceForTheChosenSources()
        {
            var factory = new DeviceOperationsGeneralManager();
            // Each expected line names Able as the source. Door and alarm types carry the door
            // Oid, the impulse type carries the Siren Oid, other output types carry the Siren
            // index 3, and the rest carry no parameter.
            var expected = factory.GetTypes().Select(type =>
                type.Contains("Door") || type == "ClearAlarmOperation" ? $"{type} Able {this.door}"
                : type == "ImpulseOutputOperation" ? $"{type} Able {this.output}"
                : type.Contains("Output") ? $"{type} Able 3"
                : $"{type} Able").OrderBy(item => item).ToArray();

            // Two results of the trigger still queue each operation once.
            factory.GetTypes().ToList().ForEach(type => Assert.Equal("Executed", this.Run(type, "execute", $"[{string.Join(",", this.sources)}]", "{}", "{}")));

            Assert.Equal(15, expected.Length);
            // One line per type shows that Gate, Lamp, Loose and the Unable and Unchosen devices
            // add nothing, even with two trigger results.
            Assert.Equal(expected, Operations());
        }

        [Fact]
        public void SettingsPageListsTheSourcesOfTheKindAndKeepsTheChosen()
        {
            using (var provider = new DeviceOperationsGeneralManager().GetUIProvider())
            {
                var plugin = provider.Get("OpenDoorOperation");
                var changes = 0;
                plugin.OnSettingsChanged += () => changes++;
                plugin.SetSettings($"[{this.door}]");
                var grid = (CheckedListBox)plugin.GetControl().Controls[0];

                // Only Door is listed; Gate, whose device Unable supports nothing, and the outputs
                // are left out.
                Assert.Equal(new[] { "Door" }, grid.Items.Cast<SourceXPO>().Select(item => item.Name));
                Assert.Equal(new[] { "Door" }, grid.CheckedItems.Cast<SourceXPO>().Select(item => item.Name));
                grid.SetItemChecked(0, false);
                // Unticking the only item empties the array and raises exactly one
                // settings-changed event.
                Assert.Equal("[]", plugin.GetSettings());
                Assert.Equal(1, changes);
                provider.TakeAway(plugin);
            }
        }
    }
}
