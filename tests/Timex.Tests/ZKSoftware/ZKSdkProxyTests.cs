/*
 * Checks that ZKSdkProxy forwards SDK calls and, when a call throws COMException, releases the
 * failed SDK object and creates a new one that is not connected. Calls fail until Connect_Net is
 * called again. The test then reads only the log bytes written after it began, to confirm the
 * logging mode wrote the listed SSR_SetUserInfo call but not Connect_Net.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction;
using TallaRen.Timex.Skuds.ZKSoftware.Interaction.OperationsStrategies;
using Xunit;
using zkemkeeper;

namespace Timex.Tests.ZKSoftware
{
    public class ZKSdkProxyTests
    {
        [Fact]
        public void CallsGoThroughTheStrategyAndAFailedSdkIsMadeAnew()
        {
            var device = ZKTerminal.Plug("127.0.0.1", 4371);
            var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TallaRen", "Timex",
                Process.GetCurrentProcess().ProcessName + ".log");
            // The log length before the test lets the later read skip older entries; it is 0 when
            // no log exists yet.
            var logLength = File.Exists(log) ? new FileInfo(log).Length : 0;
            using (var proxy = new ZKSdkProxy(StrategyFactory.OperationsWorkMode.Logging, new[] { "SSR_SetUserInfo" }, null, "Gate"))
            {
                Assert.True(proxy.Connect_Net("127.0.0.1", 4371));
                device.CrashSdk();
                Assert.Throws<COMException>(() => proxy.SSR_SetUserInfo(1, "5", "Ivanov", "", 0, true));
                // The failed SDK object was released, and the new one is not connected yet.
                Assert.Equal(0, device.Connections);
                // On the fresh, unconnected object the call returns false instead of throwing, and
                // GetLastError reports the not-connected code.
                Assert.False(proxy.SSR_SetUserInfo(1, "5", "Ivanov", "", 0, true));
                var error = 0;
                proxy.GetLastError(ref error);
                Assert.Equal(CZKEM.ErrorNotConnected, error);

                Assert.True(proxy.Connect_Net("127.0.0.1", 4371));
                Assert.True(proxy.SSR_SetUserInfo(1, "5", "Ivanov", "", 0, true));
                Assert.Equal("Ivanov", device.Users["5"].Name);
            }

            Assert.Equal(0, device.Connections);
            // ReadWrite sharing lets the log be opened while the process's logger may still hold
            // it for writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                reader.BaseStream.Seek(logLength, SeekOrigin.Begin);
                var logged = reader.ReadToEnd();
                Assert.Contains("ZK SDK SSR_SetUserInfo: True", logged);
                Assert.DoesNotContain("Connect_Net", logged);
            }
        }
    }
}
