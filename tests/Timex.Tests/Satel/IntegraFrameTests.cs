/*
 * Checks that command 0x09 with no payload encodes to one fixed byte sequence, that a 0xFE payload
 * byte is followed by an added 0xF0, and that reading the frame gives back command and payload
 * without it.
 */
using System.IO;
using System.Linq;
using TallaRen.Timex.SatelSdk.Protocol;
using Xunit;

namespace Timex.Tests.Satel
{
    public class IntegraFrameTests
    {
        [Fact]
        public void FramesCarryThePublishedChecksumAndStuffTheSyncByte()
        {
            // The protocol description's own example: the read of armed partitions.
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x09, 0xD7, 0xEB, 0xFE, 0x0D }, IntegraFrame.Encode(0x09, new byte[0]));
            var frame = IntegraFrame.Encode(0xEE, new byte[] { 0xFE });
            Assert.Equal(new byte[] { 0xEE, 0xFE, 0xF0 }, frame.Skip(2).Take(3));
            Assert.Equal(new byte[] { 0xEE, 0xFE }, IntegraFrame.Read(new MemoryStream(frame)));
        }
    }
}
