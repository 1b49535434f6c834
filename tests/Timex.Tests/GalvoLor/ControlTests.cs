/*
 * Drives doors, relays and inputs on a freshly started controller, then reads back the state
 * arrays and the newest logged event that each command leaves. The state arrays are indexed by
 * door or relay number, so Take(3) looks at numbers 0 to 2. Numbers are checked in two places: the
 * SDK refuses some before sending, and the controller refuses others.
 */
using System;
using System.Linq;
using System.Threading;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using Xunit;
using TimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace Timex.Tests.GalvoLor
{
    /// <summary>
    /// Door, relay and input commands, and the live door and relay states they leave.
    /// </summary>
    public class ControlTests
    {
        [Fact]
        public void DoorCommandsChangeTheDoorStatesAndAreLogged()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                sdk.ActionDoor(1, EDoorCommand.Open);
                Assert.Equal(new[] { false, true, false }, sdk.CheckOpenDoors().Take(3));
                // ReadEvent(-1) reads the newest event in the log, so each command can be matched
                // to the event it just logged.
                var opened = sdk.ReadEvent(-1);
                Assert.Equal((byte) Event.EEventType.DoorOpenedByCommand, opened.EventParam);
                Assert.Equal(1, opened.SourceNumber);

                sdk.ActionDoor(1, EDoorCommand.Close);
                Assert.False(sdk.CheckOpenDoors()[1]);
                Assert.Equal((byte) Event.EEventType.DoorClosedByCommand, sdk.ReadEvent(-1).EventParam);

                sdk.ActionDoor(1, EDoorCommand.Block);
                sdk.ActionDoor(2, EDoorCommand.Unblock);
                // Block and Unblock set a door's mode, not its open state. Door 0 was never
                // touched and stays Normal.
                Assert.Equal(new[] { EDoorMode.Normal, EDoorMode.Blocked, EDoorMode.Unblocked }.ToList(), sdk.CheckModeDoors().Take(3).ToList());

                // With a timeout the door closes again by itself.
                sdk.ActionDoor(3, EDoorCommand.Open, 1);
                Assert.True(sdk.CheckOpenDoors()[3]);
                // The open command's timeout is 1 here, and the 1500 ms wait leaves margin for the
                // controller to close door 3 on its own.
                Thread.Sleep(1500);
                Assert.False(sdk.CheckOpenDoors()[3]);

                // Each of these state arrays has 64 entries, one per door number 0 to 63.
                Assert.All(new[] { sdk.CheckForcedDoors(), sdk.CheckLeftOpenDoors(), sdk.CheckAccessGrantedDoors() },
                    states => Assert.Equal(64, states.Count));
            }
        }

        [Fact]
        public void DoorAndRelayNumbersAreCheckedBySdkAndController()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // Door and relay 65 and input 13 are refused by the SDK itself with
                // ArgumentException. Number 64 passes the SDK and is refused by the controller, so
                // the two checks use different limits.
                Assert.Throws<ArgumentException>(() => sdk.ActionDoor(65, EDoorCommand.Open));
                Assert.Throws<ArgumentException>(() => sdk.ChangeRelayState(65, ERelayCommand.Active));
                Assert.Throws<ArgumentException>(() => sdk.ChangeInputState(13, EInputMode.Mask));
                Assert.Equal(EErrors.WrongDoorNumber, Assert.Throws<GalvoLorException>(() => sdk.ActionDoor(64, EDoorCommand.Open)).Error);
                Assert.Equal(EErrors.WrongRelayNumber, Assert.Throws<GalvoLorException>(() => sdk.ChangeRelayState(64, ERelayCommand.Active)).Error);
            }
        }

        [Fact]
        public void RelayCommandsSwitchTheRelays()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                sdk.ChangeRelayState(0, ERelayCommand.Active);
                sdk.ChangeRelayState(2, ERelayCommand.Impulse, 50);
                // Relay 2 still reads active because it is inside its impulse, which the assertion
                // relies on reading soon after the command.
                Assert.Equal(new[] { true, false, true }, sdk.CheckActivatedRelays().Take(3));
                Assert.Equal((byte) Event.EEventType.RelayImpulseByCommand, sdk.ReadEvent(-1).EventParam);

                // The impulse releases the relay after 50 x 10 ms.
                Thread.Sleep(1000);
                sdk.ChangeRelayState(0, ERelayCommand.Deactive);
                // Only relay 0 is switched off here; relay 2 reads false because its impulse ran
                // out during the one-second sleep.
                Assert.Equal(new[] { false, false, false }, sdk.CheckActivatedRelays().Take(3));
            }
        }

        [Fact]
        public void InputsAreMaskedAndUnmasked()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                sdk.ChangeInputState(5, EInputMode.Mask);
                var masked = sdk.ReadEvent(-1);
                Assert.Equal((byte) Event.EEventType.InputMask, masked.EventParam);
                Assert.Equal(5, masked.SourceNumber);

                sdk.ChangeInputState(5, EInputMode.Demask);
                Assert.Equal((byte) Event.EEventType.InputDemask, sdk.ReadEvent(-1).EventParam);
            }
        }

        [Fact]
        public void DoorsFollowTheirTimeZonesWhileBlockingByTimeZoneIsOn()
        {
            using (var controller = Controllers.Start())
            {
                var sdk = Controllers.Connect(controller);
                // One interval from 00:00:00 to 23:59:59, placed on all eight day lists with
                // holidays included, makes time zone 1 active whatever day or time the test runs.
                sdk.AddTimeInterval(new TimeInterval { Number = 1, Start = TimeSpan.Zero, Stop = new TimeSpan(23, 59, 59) });
                var allDay = new TimeZone { Number = 1 };
                new[]
                {
                    allDay.MondayIntervals, allDay.TuesdayIntervals, allDay.WednesdayIntervals, allDay.ThursdayIntervals,
                    allDay.FridayIntervals, allDay.SaturdayIntervals, allDay.SundayIntervals, allDay.HolidayIntervals
                }.ToList().ForEach(day => day.Add(1));
                sdk.AddTimeZone(allDay);
                sdk.AddDoor(new Door { Number = 0, IsBlockByTimeZone = true, BlockTimeZone = 1 });
                sdk.AddDoor(new Door { Number = 1, IsUnblockByTimeZone = true, UnblockTimeZone = 1 });
                // Door 2 names time zone 2, which is never added, so it stays Normal when blocking
                // by time zone is on.
                sdk.AddDoor(new Door { Number = 2, IsBlockByTimeZone = true, BlockTimeZone = 2 });

                sdk.SetBlockUnblockDoorByTimeZone(true);
                Assert.Equal(new[] { EDoorMode.Blocked, EDoorMode.Unblocked, EDoorMode.Normal }.ToList(), sdk.CheckModeDoors().Take(3).ToList());

                sdk.SetBlockUnblockDoorByTimeZone(false);
                // Turning the feature off returns every door to Normal, including doors 0 and 1
                // that the time zone had set.
                Assert.All(sdk.CheckModeDoors(), mode => Assert.Equal(EDoorMode.Normal, mode));
            }
        }
    }
}
