/*
 * Exercises connection-level behaviour of the SDK against controllers started per test by
 * Controllers.Start and disposed by using blocks. The tests cover a password carried with each
 * command, retries of a failed exchange, the firmware version gate and the local log file. Each
 * test builds its own Sdk, either through Controllers.Connect or with ConnectionProperties aimed
 * at a port, so no state passes between tests.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalvoLorController;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Communication;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Connection settings, password, retries, the firmware version gate and the log session.
    /// </summary>
    public class ConnectionTests
    {
        [Fact]
        public void CommandsCarryThePasswordAndAnotherIsRefused()
        {
            using (var controller = Controllers.Start(new ControllerSettings { Password = 1234 }))
            {
                Assert.Equal(0, Controllers.Connect(controller, 1234).ReadEventCount());

                // Password 99 differs from the 1234 the controller was started with, so the
                // controller answers WrongPassword and the SDK raises it as a GalvoLorException.
                var error = Assert.Throws<GalvoLorException>(() => Controllers.Connect(controller, 99).ReadEventCount());
                Assert.Equal(EErrors.WrongPassword, error.Error);
            }
        }

        [Fact]
        public async Task AFailedExchangeIsTriedAgainUntilTheRetriesRunOut()
        {
            var port = Ports.Free();
            var sdk = new Sdk { ConnectionProperties = new ConnectionProperties("127.0.0.1", (ushort) port, 0, 1000, 1000, 1000, 200, 2, 2) };
            // Nothing listens on the port yet, so the attempts run out and the socket error
            // reaches the caller.
            Assert.ThrowsAny<SocketException>(() => sdk.ReadEventCount());

            sdk.ConnectionProperties.RetryCount = 5;
            // The controller comes up only after 500 ms, so the call below succeeds only if the
            // raised retry count keeps it trying past that delay. The finally block awaits the
            // start so the controller is disposed even when the assertion fails.
            var starting = Task.Delay(500).ContinueWith(_ => Controllers.Start(new ControllerSettings { Port = port }));
            try
            {
                Assert.Equal(0, sdk.ReadEventCount());
            }
            finally
            {
                (await starting).Dispose();
            }
        }

        [Fact]
        public void WithTheCheckOnOtherFirmwareIsRefusedButItsDescriptorIsRead()
        {
            using (var old = Controllers.Start(new ControllerSettings { FirmwareVersion = 5927 }))
            using (var relevant = Controllers.Start())
            {
                var sdk = Controllers.Connect(old);
                Assert.Equal(0, sdk.ReadEventCount());
                Assert.False(sdk.IsRelevanceVersion);

                // Without the check the old firmware answers normally. With it on, commands are
                // refused, but GetDescriptor still works, which is how the version of a refused
                // controller can be read.
                sdk.ShouldCheckRelevanceVersion = true;
                var error = Assert.Throws<GalvoLorException>(() => sdk.ReadEventCount());
                Assert.Equal(EErrors.NotRelevantFirmwareVersion, error.Error);
                Assert.Equal(5927u, sdk.GetDescriptor().FirmwareVersion);

                sdk = Controllers.Connect(relevant);
                sdk.ShouldCheckRelevanceVersion = true;
                Assert.True(sdk.IsRelevanceVersion);
                Assert.Equal(0, sdk.ReadEventCount());
            }
        }

        [Fact]
        public void ALogSessionWritesToTheFileItsConnectionNames()
        {
            var session = LogSession.CreateLogSession("ConnectionTests");
            // A fresh Guid makes the text unique, so content left by an earlier run cannot satisfy
            // the check.
            var text = Guid.NewGuid().ToString();
            session.LogText("entry", text);

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"TallaRen\Melradex");
            var file = $"{Path.Combine(folder, Environment.UserName)}\\{Process.GetCurrentProcess().ProcessName}.log";
            Assert.Contains(text, File.ReadAllText(file));
        }
    }
}
