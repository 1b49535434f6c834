/*
 * Tests the realtime channel. Controllers push events to a listener that the SDK opens at
 * RealtimeConnectionProperties.ServerIp and ServerPort, and subscribers of RealtimeEventsObserver
 * receive them. The controllers are started with the same server address, and each Sdk's
 * ControllerNumber decides which controller's events reach its subscribers. Disposing a
 * subscription frees the port, and subscribing the same stream again listens again.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GalvoLorController;
using TallaRen.GalvoLor.Data;
using Xunit;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Events that controllers push to the SDK's listener, by controller number.
    /// </summary>
    public class RealtimeTests
    {
        [Fact]
        public void PushedEventsReachTheObserverOfTheirController()
        {
            var port = (ushort) Ports.Free();
            using (var first = Controllers.Start(new ControllerSettings { Number = 1, ServerIp = IPAddress.Loopback, ServerPort = port }))
            using (var second = Controllers.Start(new ControllerSettings { Number = 2, ServerIp = IPAddress.Loopback, ServerPort = port }))
            {
                var sdk1 = Controllers.Connect(first);
                var sdk2 = Controllers.Connect(second);
                var events1 = new BlockingCollection<Event>();
                var events2 = new BlockingCollection<Event>();
                foreach (var sdk in new[] { sdk1, sdk2 })
                {
                    sdk.RealtimeConnectionProperties.ServerIp = IPAddress.Loopback;
                    sdk.RealtimeConnectionProperties.ServerPort = port;
                }

                sdk1.RealtimeConnectionProperties.ControllerNumber = 1;
                sdk2.RealtimeConnectionProperties.ControllerNumber = 2;
                // Each observer keeps only the events of its ControllerNumber, so each
                // BlockingCollection fills with its own controller's events.
                using (sdk1.RealtimeEventsObserver.Subscribe(events1.Add))
                using (sdk2.RealtimeEventsObserver.Subscribe(events2.Add))
                {
                    // Controller 2 acts first, so the final Assert.Empty shows that its event was
                    // not delivered to the observer for controller 1.
                    sdk2.ActionDoor(7, EDoorCommand.Close);
                    sdk1.ActionDoor(3, EDoorCommand.Open);

                    // The 10-second TryTake bounds the wait for the pushed event instead of
                    // blocking forever.
                    Assert.True(events1.TryTake(out var opened, TimeSpan.FromSeconds(10)));
                    Assert.Equal((1u, (byte) Event.EEventType.DoorOpenedByCommand, (ushort) 3),
                        (opened.ControllerNumber, opened.EventParam, opened.SourceNumber));
                    Assert.True(events2.TryTake(out var closed, TimeSpan.FromSeconds(10)));
                    Assert.Equal((2u, (byte) Event.EEventType.DoorClosedByCommand), (closed.ControllerNumber, closed.EventParam));
                    Assert.Empty(events1);
                }
            }
        }

        [Fact]
        public void AStreamSubscribedAgainListensAgainAndAWrongPacketEndsItWithAnError()
        {
            var port = (ushort) Ports.Free();
            using (var controller = Controllers.Start(new ControllerSettings { Number = 1, ServerIp = IPAddress.Loopback, ServerPort = port }))
            {
                var sdk = Controllers.Connect(controller);
                sdk.RealtimeConnectionProperties.ServerIp = IPAddress.Loopback;
                sdk.RealtimeConnectionProperties.ServerPort = port;
                sdk.RealtimeConnectionProperties.ControllerNumber = 1;
                var stream = sdk.RealtimeEventsObserver;
                var events = new BlockingCollection<Event>();
                using (stream.Subscribe(events.Add))
                {
                    sdk.ActionDoor(3, EDoorCommand.Open);
                    Assert.True(events.TryTake(out _, TimeSpan.FromSeconds(10)));
                }

                // The first listener has let the port go before the stream is subscribed again.
                Assert.True(SpinWait.SpinUntil(() => Ports.IsFree(port), TimeSpan.FromSeconds(10)));
                var error = new ManualResetEventSlim();
                // This subscription also passes an error handler, which sets the event when the
                // stream ends with an exception.
                using (stream.Subscribe(events.Add, exception => error.Set()))
                {
                    sdk.ActionDoor(3, EDoorCommand.Close);
                    Assert.True(events.TryTake(out var closed, TimeSpan.FromSeconds(10)));
                    Assert.Equal((byte) Event.EEventType.DoorClosedByCommand, closed.EventParam);

                    // A raw TCP client sends 72 zero bytes, which the listener does not accept as
                    // an event packet, so the stream ends through the error handler.
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        client.GetStream().Write(new byte[72], 0, 72);
                    }

                    Assert.True(error.Wait(TimeSpan.FromSeconds(10)));
                }
            }
        }
    }
}
