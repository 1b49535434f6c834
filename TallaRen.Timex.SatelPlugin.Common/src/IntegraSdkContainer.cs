/*
 * Wraps one IntegraSdk instance and exposes the controller's commands and status reads to the
 * plugin. Commands that change state, such as arming, disarming, clearing alarms, bypassing zones,
 * switching outputs and syncing time, are routed through RunOperationWithUserCode. Reads call the
 * SDK directly and return its results unchanged. Partition, zone and output reads also pass a
 * fixed code page. The IP, port and optional user code are set through properties, and Dispose
 * releases the SDK instance the constructor created.
 */
using System;
using System.Collections.Generic;
using TallaRen.Timex.SatelSdk;
using TallaRen.Timex.SatelSdk.Data;
using TallaRen.Timex.SatelSdk.Data.Result;
using TallaRen.Timex.SatelSdk.Exceptions;
using PostSharp.Patterns.Diagnostics;
using ConnectionException = TallaRen.Timex.SDK.ExternalSystem.ConnectionException;

namespace TallaRen.Timex.SatelPlugin.Common
{
    [Log(AttributeExclude = true)]
    public sealed partial class IntegraSdkContainer : IDisposable
    {
        /// <summary>
        /// Passed only to ReadPartition, ReadZone and ReadOutput; the status-list, trouble and
        /// event reads are called without it.
        /// </summary>
        private const int CodePage = 1251; // NOTE: default code page Satel controller accepts is 1250, but cyrillic symbols
                                          // wasn't transmitted correct. And we update code page to 1251
        private readonly IntegraSdk sdk;
        /// <summary>
        /// Nullable, so having no code is distinct from a code of 0; it stays null until UserCode
        /// is assigned.
        /// </summary>
        private int? userCode;
        
        /// <summary>
        /// Plain get and set over userCode with no validation, so null, zero or negative values are
        /// stored as given.
        /// </summary>
        public int? UserCode
        {
            set => userCode = value;
            get => userCode;
        }

        /// <summary>
        /// Write-only: the value goes straight to the SDK and is not kept here, so it can't be read
        /// back through the container.
        /// </summary>
        public string IP
        {
            set => sdk.IP = value;
        }

        /// <summary>
        /// Like IP, forwarded to the SDK with no range check and no getter.
        /// </summary>
        public int Port
        {
            set => sdk.Port = value;
        }

        /// <summary>
        /// Reflects the SDK's own state; the container keeps no separate connection flag.
        /// </summary>
        public bool IsConnected => sdk.IsConnected;

        public void Dispose()
        {
            sdk.Dispose();
        }

        public bool CheckConnection()
        {
            return sdk.CheckConnection();
        }

        /// <summary>
        /// Only this method converts the SDK's ConnectionException into the external-system
        /// ConnectionException aliased above. The other methods in this class do no exception
        /// mapping of their own.
        /// </summary>
        public IntegraVersion ReadDeviceType()
        {
            try
            {
                return sdk.ReadDeviceType();
            }
            catch (TallaRen.Timex.SatelSdk.Exceptions.ConnectionException)
            {
                // A new exception is thrown without the SDK exception attached as its inner
                // exception. Callers catching the external-system type see only that type.
                throw new ConnectionException();
            }
        }

        /// <summary>
        /// Each state-changing command hands the SDK method group and its argument to
        /// RunOperationWithUserCode instead of calling the SDK directly. The partition list is
        /// passed on as given.
        /// </summary>
        public void SetArmInMode0(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.SetArmInMode0, partitions);
        }

        /// <summary>
        /// Takes the same RunOperationWithUserCode path as the list commands, with the DateTime
        /// passed unchanged.
        /// </summary>
        public void SynchronizeTime(DateTime time)
        {
            RunOperationWithUserCode(sdk.SynchronizeTime, time);
        }

        public void SetArmInMode1(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.SetArmInMode1, partitions);
        }

        public void SetArmInMode2(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.SetArmInMode2, partitions);
        }

        public void SetArmInMode3(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.SetArmInMode3, partitions);
        }

        public void Disarm(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.Disarm, partitions);
        }

        public void ClearAlarm(List<int> partitions)
        {
            RunOperationWithUserCode(sdk.ClearAlarm, partitions);
        }

        /// <summary>
        /// Zone and output commands take zone or output numbers rather than partitions, but follow
        /// the same path as the arming commands.
        /// </summary>
        public void ZonesBypass(List<int> zones)
        {
            RunOperationWithUserCode(sdk.ZonesBypass, zones);
        }

        public void ZonesUnbypass(List<int> zones)
        {
            RunOperationWithUserCode(sdk.ZonesUnbypass, zones);
        }

        public void OutputsOn(List<int> outputs)
        {
            RunOperationWithUserCode(sdk.OutputsOn, outputs);
        }

        public void OutputsOff(List<int> outputs)
        {
            RunOperationWithUserCode(sdk.OutputsOff, outputs);
        }

        public IEnumerable<Event> ReadEvents()
        {
            return sdk.ReadEvents();
        }

        /// <summary>
        /// The index is passed through unchecked, so its valid range is whatever the SDK accepts.
        /// </summary>
        public IEnumerable<Event> ReadEventsFromIndex(int index)
        {
            return sdk.ReadEventsFromIndex(index);
        }

        /// <summary>
        /// The number goes to the SDK unchecked, so out-of-range or unknown numbers are handled
        /// there, not here.
        /// </summary>
        public Partition ReadPartition(int number)
        {
            return sdk.ReadPartition(CodePage, number);
        }

        public Zone ReadZone(int number)
        {
            return sdk.ReadZone(CodePage, number);
        }

        public Output ReadOutput(int number)
        {
            return sdk.ReadOutput(CodePage, number);
        }

        /// <summary>
        /// Each status list is the reference the SDK returns, with no filtering or copying in this
        /// class.
        /// </summary>
        public List<Status> ReadOutputsState()
        {
            return sdk.ReadOutputsState();
        }

        public List<Status> ReadZonesViolation()
        {
            return sdk.ReadZonesViolation();
        }

        public List<Status> ReadZonesTamper()
        {
            return sdk.ReadZonesTamper();
        }

        public List<Status> ReadZonesAlarm()
        {
            return sdk.ReadZonesAlarm();
        }

        public List<Status> ReadZonesTamperAlarm()
        {
            return sdk.ReadZonesTamperAlarm();
        }

        public List<Status> ReadZonesAlarmMemory()
        {
            return sdk.ReadZonesAlarmMemory();
        }

        public List<Status> ReadZonesTamperAlarmMemory()
        {
            return sdk.ReadZonesTamperAlarmMemory();
        }

        public List<Status> ReadZonesBypass()
        {
            return sdk.ReadZonesBypass();
        }

        public List<Status> ReadZonesNoViolationTrouble()
        {
            return sdk.ReadZonesNoViolationTrouble();
        }

        public List<Status> ReadZonesLongViolationTrouble()
        {
            return sdk.ReadZonesLongViolationTrouble();
        }

        public List<Status> ReadZoneIsolate()
        {
            return sdk.ReadZoneIsolate();
        }

        public List<Status> ReadPartitionsArmedSuppressed()
        {
            return sdk.ReadPartitionsArmedSuppressed();
        }

        public List<Status> ReadPartitionsArmedReally()
        {
            return sdk.ReadPartitionsArmedReally();
        }

        public List<Status> ReadPartitionsArmedInMode2()
        {
            return sdk.ReadPartitionsArmedInMode2();
        }

        public List<Status> ReadPartitionsArmedInMode3()
        {
            return sdk.ReadPartitionsArmedInMode3();
        }

        public List<Status> ReadPartitionsWith1StCodeEntered()
        {
            return sdk.ReadPartitionsWith1StCodeEntered();
        }

        public List<Status> ReadPartitionsEntryTime()
        {
            return sdk.ReadPartitionsEntryTime();
        }

        public List<Status> ReadPartitionsExitTimeGt10S()
        {
            return sdk.ReadPartitionsExitTimeGt10S();
        }

        public List<Status> ReadPartitionsExitTimeLt10S()
        {
            return sdk.ReadPartitionsExitTimeLt10S();
        }

        public List<Status> ReadPartitionsTemporaryBlocked()
        {
            return sdk.ReadPartitionsTemporaryBlocked();
        }

        public List<Status> ReadPartitionsBlockedForGuardRound()
        {
            return sdk.ReadPartitionsBlockedForGuardRound();
        }

        public List<Status> ReadPartitionsAlarm()
        {
            return sdk.ReadPartitionsAlarm();
        }

        public List<Status> ReadPartitionsFireAlarm()
        {
            return sdk.ReadPartitionsFireAlarm();
        }

        public List<Status> ReadPartitionsAlarmMemory()
        {
            return sdk.ReadPartitionsAlarmMemory();
        }

        public List<Status> ReadPartitionsFireAlarmMemory()
        {
            return sdk.ReadPartitionsFireAlarmMemory();
        }

        public List<Status> ReadPartitionWithViolatedZones()
        {
            return sdk.ReadPartitionWithViolatedZones();
        }

        public List<Status> ReadDoorsOpened()
        {
            return sdk.ReadDoorsOpened();
        }

        public List<Status> ReadDoorsOpenedTooLong()
        {
            return sdk.ReadDoorsOpenedTooLong();
        }

        /// <summary>
        /// Uses short-circuit OR, so reads stop at the first group that reports true. For example,
        /// if ReadTroubles1 returns false and ReadTroubles2 returns true, groups 3 to 5 are not
        /// read. The result says only that some trouble exists, not which group.
        /// </summary>
        public bool HasTroubles()
        {
            return sdk.ReadTroubles1() || sdk.ReadTroubles2() || sdk.ReadTroubles3() || sdk.ReadTroubles4() ||
                   sdk.ReadTroubles5();
        }

        /// <summary>
        /// Follows the same short-circuit rule over the five memory groups; the fifth group is read
        /// only when the first four all return false.
        /// </summary>
        public bool HasTroublesMemory()
        {
            return sdk.ReadTroublesMemory1() || sdk.ReadTroublesMemory2() || sdk.ReadTroublesMemory3() ||
                   sdk.ReadTroublesMemory4() || sdk.ReadTroublesMemory5();
        }

        /// <summary>
        /// Each container builds its own SDK instance, which it later disposes in Dispose.
        /// </summary>
        public IntegraSdkContainer()
        {
            sdk = new IntegraSdk();
        }
    }
}
