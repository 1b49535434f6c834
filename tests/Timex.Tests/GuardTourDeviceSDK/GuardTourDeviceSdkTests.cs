/*
 * Runs each guard-tour SDK model (V4, V5, V8 and the docking station) against the stub USB
 * component's in-memory readers, checking both what the SDK returns and what it leaves on the
 * reader. Readers are static and shared by every WwusbClass, so each test first attaches its
 * reader through Attach and then opens an SDK through Open. The xUnit collection keeps these tests
 * from running in parallel on those shared readers. Several cases use an SDK that was never
 * opened, to show that unsupported operations raise NotSupportedException regardless.
 */
using System;
using System.Collections.Generic;
using TallaRen.Timex.GuardTourDeviceSDK;
using TallaRen.Timex.GuardTourDeviceSDK.Enums;
using TallaRen.Timex.GuardTourDeviceSDK.Exceptions;
using WMWEBUSBLib;
using Xunit;

namespace Timex.Tests.GuardTourDeviceSDK
{
    /// <summary>
    /// The SDK of the guard-tour readers, on the stand-in USB component's readers.
    /// </summary>
    [Collection("GuardTourReaders")]
    public class GuardTourDeviceSdkTests
    {
        /// <summary>
        /// The stub's connection-type keys, one reader per model.
        /// </summary>
        private const int V4 = 200402, V5 = 2002, V8 = 200404, Dock = 200403;

        /// <summary>
        /// Resets only Attached, ReadError and Records; Termno, Parameters, Guards, Situs and
        /// ClockOffset persist on the shared reader between tests, so each test sets what it later
        /// checks.
        /// </summary>
        private static SimulatedReader Attach(int type)
        {
            var reader = WwusbClass.Reader(type);
            reader.Attached = true;
            reader.ReadError = false;
            reader.Records.Clear();
            return reader;
        }

        /// <summary>
        /// Asserts success so that a refused connection fails the test at this point, and returns
        /// the SDK so the call can be chained.
        /// </summary>
        private static T Open<T>(T sdk) where T : SdkBase
        {
            Assert.True(sdk.OpenConnection());
            return sdk;
        }

        [Fact]
        public void ConnectionOpensOnlyAnAttachedReader()
        {
            // A detached reader makes OpenUsb return -1, and with nothing open the stub's CloseUsb
            // also returns -1, which the SDK reports as DeviceOperationFailedException.
            WwusbClass.Reader(V5).Attached = false;
            var sdk = new V5Sdk();
            Assert.False(sdk.OpenConnection());
            Assert.Throws<DeviceOperationFailedException>(() => sdk.CloseConnection());

            Attach(V5);
            Assert.True(sdk.OpenConnection());
            sdk.CloseConnection();
        }

        [Fact]
        public void IdIsReadFromTheLastSixDigitsAndSetWithinRange()
        {
            var reader = Attach(V4);
            reader.Termno = "00123456";
            var sdk = Open(new V4Sdk());
            // "00123456" is read back as 123456.
            Assert.Equal(123456, sdk.GetId());

            sdk.SetId(654321);
            Assert.Equal("00654321", reader.Termno);
            Assert.Equal(654321, sdk.GetId());
            // The model flags allow the ID change: bit 1 set with bit 0 (record reading).
            Assert.Equal("3", reader.Parameters[(int)EGuardTourDeviceCommand.V4Model]);

            // Zero, seven digits and nine digits are all rejected, and the termno is left
            // unchanged.
            Assert.Throws<ArgumentException>(() => sdk.SetId(0));
            Assert.Throws<ArgumentException>(() => sdk.SetId(1000000));
            Assert.Throws<ArgumentException>(() => sdk.SetId(100000000));
            Assert.Equal("00654321", reader.Termno);

            Attach(Dock);
            // The docking station SDK answers 0 for its ID.
            Assert.Equal(0, Open(new DockStationSdk()).GetId());
        }

        [Fact]
        public void RecordsOfV4AndV8AreParsedByTypeLetter()
        {
            var reader = Attach(V8);
            // V4/V8 lines are a type letter, a tag or person field, and a yyyyMMddHHmmss time: A
            // gives a normal patrol with a tag, B a patrol start with a person, F an operator
            // close.
            reader.Records.AddRange(new[] { "A,0000C0FFEE,20240131235959", "B,0042,20240201080000", "F,0007,20240201090000" });
            var records = Open(new V8Sdk()).GetRecords();

            Assert.Equal(3, records.Count);
            Assert.Equal(EGuardTourDeviceRecordType.NormalPatrol, records[0].Type);
            Assert.Equal("0000C0FFEE", records[0].Tag);
            Assert.Null(records[0].Person);
            Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), records[0].Time);
            Assert.Equal(EGuardTourDeviceRecordType.StartPatrol, records[1].Type);
            Assert.Equal("0042", records[1].Person);
            Assert.Equal(EGuardTourDeviceRecordType.OperatorClosePatrol, records[2].Type);

            // One unknown type letter makes the whole read throw, not just skip that line.
            reader.Records.Add("Z,1,20240201090000");
            Assert.Throws<ArgumentException>(() => Open(new V8Sdk()).GetRecords());
        }

        [Fact]
        public void RecordsOfV5AreTagAndTimeAndAReadErrorFails()
        {
            var reader = Attach(V5);
            var sdk = Open(new V5Sdk());
            // With no records the stub returns an empty string, which gives an empty list.
            Assert.Empty(sdk.GetRecords());

            reader.Records.Add("12AB34,20230615101500");
            var record = Assert.Single(sdk.GetRecords());
            Assert.Equal(EGuardTourDeviceRecordType.NormalPatrol, record.Type);
            Assert.Equal("12AB34", record.Tag);
            Assert.Equal(new DateTime(2023, 6, 15, 10, 15, 0), record.Time);

            // The stub then answers the text "readerror" instead of records.
            reader.ReadError = true;
            Assert.Throws<DeviceOperationFailedException>(() => sdk.GetRecords());
        }

        [Fact]
        public void EraseRecordsEmptiesTheMemory()
        {
            var reader = Attach(V4);
            reader.Records.Add("A,01,20240101000000");
            var sdk = Open(new V4Sdk());
            sdk.EraseRecords();
            Assert.Empty(reader.Records);
            Assert.Empty(sdk.GetRecords());
        }

        [Fact]
        public void DateTimeIsWrittenToTheClock()
        {
            var reader = Attach(V8);
            // The stub drops fractional seconds and stores an offset from DateTime.Now, so the
            // clock can read up to 1 s behind time, plus however long the calls took.
            var time = DateTime.Now.AddDays(-3).AddHours(2);
            Open(new V8Sdk()).SetDateTime(time);
            Assert.InRange((reader.Clock - time).TotalSeconds, -1, 2);
        }

        [Fact]
        public void ModeIsSentAsDecimalTextAndReadBack()
        {
            var reader = Attach(V4);
            var sdk = Open(new V4Sdk());
            sdk.SetMode(EGuardTourDeviceMode.WithShiftsControl);
            Assert.Equal("2", reader.Parameters[(int)EGuardTourDeviceCommand.V4Mode]);
            Assert.Equal(EGuardTourDeviceMode.WithShiftsControl, sdk.GetMode());

            // Thrown by an SDK that was never opened, so the model check comes before any device
            // call.
            Assert.Throws<NotSupportedException>(() => new V5Sdk().SetMode(EGuardTourDeviceMode.WithoutShiftsControl));
        }

        [Fact]
        public void GuardsAreWrittenAsCrlfTerminatedList()
        {
            var reader = Attach(V8);
            var sdk = Open(new V8Sdk());
            // The stub splits on CRLF and drops empty entries, so a trailing CRLF adds no empty
            // guard.
            sdk.SetGuards(new List<string> { "00000011", "00000022" });
            Assert.Equal(new[] { "00000011", "00000022" }, reader.Guards);
            Assert.Throws<NotSupportedException>(() => new V5Sdk().SetGuards(new List<string>()));
        }

        [Fact]
        public void PatrolIsStartedAndClosedThroughTheStateParameter()
        {
            var reader = Attach(V4);
            var sdk = Open(new V4Sdk());
            // OpenUsb sets the state to "1" when it is missing, and closing with no patrol started
            // leaves it at "1".
            sdk.ClosePatrol();
            Assert.Equal("1", reader.Parameters[(int)EGuardTourDeviceCommand.V4PatrolState]);

            sdk.StartPatrol("00000042");
            Assert.StartsWith("0,", reader.Parameters[(int)EGuardTourDeviceCommand.V4PatrolState]);
            // The stub accepts a close only when the value sent equals the one stored at start;
            // otherwise it returns 0 and keeps the state.
            sdk.ClosePatrol();
            Assert.Equal("1", reader.Parameters[(int)EGuardTourDeviceCommand.V4PatrolState]);
        }

        [Fact]
        public void FlashlightTimeoutIsSentInWholeSeconds()
        {
            var reader = Attach(V8);
            Open(new V8Sdk()).SetFlashlightTimeout(TimeSpan.FromSeconds(90.7));
            // 90.7 s is truncated to 90, not rounded to 91.
            Assert.Equal("90", reader.Parameters[(int)EGuardTourDeviceCommand.V4FlashlightTimeout]);

            reader.Attached = false;
            // The reader stays detached after this test; the next Attach restores it.
            Assert.Throws<DeviceOperationFailedException>(() => new V8Sdk().SetFlashlightTimeout(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void DistributorIsReadAndCheckedByModel()
        {
            var reader = Attach(V8);
            reader.Parameters[(int)EGuardTourDeviceCommand.V8Distributor] = "DIST01";
            var v8 = Open(new V8Sdk());
            Assert.Equal("DIST01", v8.GetDistributor());
            Assert.True(v8.CheckDistributor("DIST01", v8.GetDistributor()));
            // V8 requires an exact match, so a prefix fails.
            Assert.False(v8.CheckDistributor("DIST", "DIST01"));

            var v4 = new V4Sdk();
            // V4 is looser and needs no connection: "DIST" passes against "XDIST01" although it is
            // neither equal to it nor a prefix of it.
            Assert.True(v4.CheckDistributor("DIST", "XDIST01"));
            Assert.False(v4.CheckDistributor("OTHER", "XDIST01"));
            Assert.Throws<NotSupportedException>(() => new DockStationSdk().GetDistributor());
        }

        [Fact]
        public void DockStationReadsTheCardLyingOnIt()
        {
            var dock = Attach(Dock);
            dock.Situs = "5A00C3D2E1";
            var sdk = Open(new DockStationSdk());
            Assert.Equal("5A00C3D2E1", sdk.GetSitus());
            Attach(V4);
            // An open V4 still refuses GetSitus; only the docking station supports it.
            Assert.Throws<NotSupportedException>(() => Open(new V4Sdk()).GetSitus());
        }
    }
}
