/*
 * Exercises the plugin inside PluginHost. The constructor adds the one-door preset. One test
 * checks that stored connection settings are reused, that the "elements" listing matches the tree,
 * and that a lost controller makes the command fail. The other test shows that a duplicated input
 * number stops reconfigure and that an element of an unknown kind breaks the element listing.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using Xunit;

namespace Timex.Tests.Melradex
{
    /// <summary>
    /// The plugin in the host: its connection settings, the elements it fills into the tree the
    /// configuration gave, and the check of the elements' numbers before an upload.
    /// </summary>
    [Collection("DataStore")]
    public class MelradexPluginTests : MelradexFixture
    {
        public MelradexPluginTests()
        {
            AddPreset(ConfigurationProperties.EConfigType.OneDoor);
        }

        [Fact]
        public void TheKeptConnectionSettingsReachTheControllerAndEveryElementOfTheTreeIsFilled()
        {
            // No argument is given, so the connection settings stored earlier by AddPreset are
            // used.
            Run("test-connection");
            using (var uow = new UnitOfWork())
                Assert.Contains($"\"Port\":{Server.Port}", new XPCollection<ExternalSystemPluginXPO>(uow).Single().ConnectionSettings);

            // The text before " id " on each listed line is the element's name and type.
            var tree = Run("elements").Split('\n').Where(line => line.Contains(" id ")).Select(line => line.Trim().Split(new[] { " id " }, StringSplitOptions.None)[0]).ToArray();
            // Both registration points carry the same name, while the second reader gets the " 1"
            // suffix.
            Assert.Equal(new[]
            {
                "ST-NC441 (AccessControlPanel)", $"{ResManager.PunktDostupa} (AccessPoint)", $"{ResManager.Lock} (Lock)", $"{ResManager.Reader} (Reader)",
                $"{ResManager.RegistrationPoint} (RegistrationPoint)", $"{ResManager.Reader} 1 (Reader)", $"{ResManager.RegistrationPoint} (RegistrationPoint)",
                $"{ResManager.ExitButton} (ExitButton)", $"{ResManager.DoorSensor} (DoorSensor)"
            }, tree);

            Server.Dispose();
            // With the controller gone, the host exits with a nonzero code and Run throws.
            Assert.Throws<InvalidOperationException>(() => Run("test-connection"));
        }

        [Fact]
        public void AnElementOfAnotherKindOrARepeatedNumberStopsTheJob()
        {
            // Input number 0 collides with the exit button's input 0, so reconfigure names both
            // elements in its error.
            Run("add", "ST-NC441", "Input", "Alarm", "{\"Number\":0}");
            var error = Assert.Throws<InvalidOperationException>(() => Run("reconfigure", "ST-NC441"));
            Assert.Contains($"{ResManager.DuplicatedNumbersDetected}{Environment.NewLine}{ResManager.ExitButton}, Alarm", error.Message);

            Run("add", "ST-NC441", "Relay", "Relay");
            // The failure surfaces as an ArgumentException in the host's output.
            Assert.Contains("System.ArgumentException", Assert.Throws<InvalidOperationException>(() => Run("elements")).Message);
        }
    }
}
