using System;
using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using Xunit;

namespace Timex.Tests.Sagem
{
    /// <summary>
    /// The terminal kept in the system's time zone, as PluginHost gives it to the plugin.
    /// </summary>
    [Collection("DataStore")]
    public class SagemTimeZoneTests : TerminalFixture
    {
        [Fact]
        public void APassIsStoredAtItsTimeWithTheSystemsZoneSet()
        {
            AddEmployee(7, "Ivan", "Ivanov");
            var zone = TimeZoneInfo.Local.BaseUtcOffset == TimeSpan.FromHours(3) ? "Etc/GMT+5" : "Etc/GMT-3";
            Assert.Equal(0, Run("time-zone", zone).code);
            Run("synchronize-configuration");

            var time = DateTime.UtcNow;
            Terminal.Present("7", 1);
            Assert.Equal(0, Run("events", "Terminal").code);

            // The terminal's clock is set in whole seconds, so it runs up to a second behind (and the time the setting
            // took), and it logs whole seconds: the pass is stored at most two seconds before the second it was made in.
            var second = time.AddTicks(-(time.Ticks % TimeSpan.TicksPerSecond));
            using (var uow = new UnitOfWork())
                Assert.InRange(new XPCollection<DostupRazreshenEvent1XPO>(uow).Single().TimeUTC, second.AddSeconds(-2), DateTime.UtcNow);
        }
    }
}
