/*
 * Builds a firmware image from a 128-byte header followed by a 1000-byte body. It sends the image
 * to a controller whose old version would be refused while the version check is on. The update is
 * accepted, and the controller then reports the relevant version and a longer receive timeout.
 */
using System;
using System.Linq;
using GalvoLorController;
using TallaRen.GalvoLor.Communication;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// A firmware image sent in chunks, running after the restart.
    /// </summary>
    public class FirmwareTests
    {
        [Fact]
        public void AnImageUpdatesOldFirmwareWhileTheVersionCheckIsOn()
        {
            using (var controller = Controllers.Start(new ControllerSettings { FirmwareVersion = 5927 }))
            {
                var sdk = Controllers.Connect(controller);
                sdk.ShouldCheckRelevanceVersion = true;
                // Body bytes wrap at 256: item 40 gives 280, which is stored as 24.
                var body = Enumerable.Range(0, 1000).Select(item => (byte) (item * 7)).ToArray();
                var header = new byte[128];
                // The header holds the body length at offset 0, its CRC-16 at offset 8 and the
                // target version at offset 12.
                BitConverter.GetBytes(body.Length).CopyTo(header, 0);
                Crc16Ccitt.ComputeChecksumBytes(body).CopyTo(header, 8);
                BitConverter.GetBytes(RelevanceVersionAuditor.RelevantFirmwareVersion).CopyTo(header, 12);

                sdk.UpdateFirmware(header.Concat(body).ToArray());

                Assert.Equal(RelevanceVersionAuditor.RelevantFirmwareVersion, sdk.GetDescriptor().FirmwareVersion);
                Assert.Equal(3000, sdk.ConnectionProperties.ReceiveTimeout);
                Assert.Equal(1, sdk.ReadEventCount());
            }
        }
    }
}
