/*
 * Drives a TestBench listening on loopback through the static SimulatorCommunicator, and checks on
 * the bench's side what each call produced. One test switches outputs on and off and resets the
 * relays. The other sends Wiegand data and a raw code from three readers and compares the captured
 * frames as bit strings. In both tests the bench is opened before the communicator is initialised
 * and is disposed at the end of its using block.
 */
using System;
using System.Linq;
using System.Net;
using GalvoLorTestBench;
using TallaRen.GalvoLor.TestHelpers;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// The test bench driven through 014's SimulatorCommunicator, which always uses port 49408.
    /// </summary>
    [Collection("GalvoLorTestBench")]
    public class TestBenchTests
    {
        [Fact]
        public void OutputsAreSwitchedAndReset()
        {
            using (var bench = new TestBench(IPAddress.Loopback, 49408))
            {
                SimulatorCommunicator.InitSimulatorCommunicator("127.0.0.1");
                SimulatorCommunicator.ActionOutput(EDeviceSimulatorOutputs.Output3, EActionOutput.Activate);
                SimulatorCommunicator.ActionOutput(EDeviceSimulatorOutputs.Output16, EActionOutput.Activate);
                Assert.True(bench.IsOutputOn(3) && bench.IsOutputOn(16));

                SimulatorCommunicator.ActionOutput(EDeviceSimulatorOutputs.Output3, EActionOutput.Deactivate);
                Assert.False(bench.IsOutputOn(3));
                SimulatorCommunicator.ResetRelays();
                Assert.False(bench.IsOutputOn(16));

                // Casting 20 to the outputs enum makes the call throw a plain Exception whose
                // message carries the reported error number.
                var error = Assert.Throws<Exception>(() => SimulatorCommunicator.ActionOutput((EDeviceSimulatorOutputs) 20, EActionOutput.Activate));
                Assert.Equal("Error number 17", error.Message);
            }
        }

        [Fact]
        public void ReadersSendCardsPinKeysAndCodes()
        {
            using (var bench = new TestBench(IPAddress.Loopback, 49408))
            {
                SimulatorCommunicator.InitSimulatorCommunicator("127.0.0.1");
                SimulatorCommunicator.SendWiegandData(1, EWiegandFormat.Card26, 0x00F00F);
                SimulatorCommunicator.SendWiegandData(2, EWiegandFormat.Pin, 4021);
                SimulatorCommunicator.SendCode(3, 10, 0xFFF);

                // Each frame becomes "reader:bits", with the bits in binary left-padded with zeros
                // to the frame length; the 10-bit code sent for 0xFFF arrives as ten ones.
                var frames = bench.Frames.Select(item => $"{item.Reader}:{Convert.ToString((long) item.Bits, 2).PadLeft(item.Length, '0')}");
                // The card frame is a parity bit, the 24 bits of 0x00F00F and another parity bit.
                // The PIN 4021 arrives as one 4-bit frame per key, followed by a 1011 frame.
                Assert.Equal(new[]
                {
                    "1:00000000011110000000011111", "2:0100", "2:0000", "2:0010", "2:0001", "2:1011", "3:1111111111"
                }, frames);
            }
        }
    }
}
