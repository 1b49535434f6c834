/*
 * Sends the differences between two snapshots to the controller through the GalvoLor SDK.
 * UploadSettings first writes the descriptor when one is set, then runs a fixed list of steps in
 * order. Each step asks the SnapshotComparer for one record type's removed keys or changed records
 * and passes them, one at a time, to the matching SDK call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication;
using TimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot
{
    /// <summary>
    /// Writes the differences of a snapshot to the controller: first the descriptor, when it is to
    /// change, then removes the records that are gone (those that refer to others first) and adds the
    /// new and changed ones (those referred to first).
    /// </summary>
    internal sealed class SnapshotUploader
    {
        private readonly IGalvoLor galvoLor;
        /// <summary>
        /// Built over the last uploaded snapshot and the new one. When there is no old snapshot,
        /// every new record counts as changed, so the whole configuration is written.
        /// </summary>
        private readonly SnapshotComparer comparer;

        public SnapshotUploader(IGalvoLor galvoLor, SnapshotComparer comparer)
        {
            this.galvoLor = galvoLor;
            this.comparer = comparer;
        }

        /// <summary>
        /// The descriptor to write to the controller; null when the controller's is right.
        /// </summary>
        public Descriptor Descriptor { get; set; }

        public void UploadSettings(ILifetimeInfo lifetimeInfo)
        {
            // There are seventeen steps: eight removals, then nine additions in nearly the reverse
            // order, with holidays added between time zones and doors. Reader indicators come last
            // in both halves. Every Holidays record has key 0, so each one is compared with the
            // last stored Holidays record, and no step removes holidays.
            var steps = new List<Action>
            {
                () => Remove<Account, int>(item => item.Number, galvoLor.RemoveAccount),
                () => Remove<AccessLevel, int>(item => item.Number, galvoLor.RemoveAccessLevel),
                () => Remove<Door, byte>(item => item.Number, galvoLor.RemoveDoor),
                () => Remove<Input, byte>(item => item.Number, galvoLor.RemoveInput),
                () => Remove<TimeZone, byte>(item => item.Number, galvoLor.RemoveTimeZone),
                () => Remove<TimeInterval, ushort>(item => item.Number, galvoLor.RemoveTimeInterval),
                () => Remove<ReaderRule, ushort>(item => item.Number, galvoLor.RemoveReaderRule),
                () => Remove<ReaderIndicatorsConfigSdk, Event.EEventType>(item => item.EventType, galvoLor.ClearReaderIndicator),
                () => Add<ReaderRule, ushort>(item => item.Number, galvoLor.AddReaderRule),
                () => Add<TimeInterval, ushort>(item => item.Number, galvoLor.AddTimeInterval),
                () => Add<TimeZone, byte>(item => item.Number, galvoLor.AddTimeZone),
                () => Add<Holidays, int>(item => 0, galvoLor.AddHolidays),
                () => Add<Door, byte>(item => item.Number, galvoLor.AddDoor),
                () => Add<Input, byte>(item => item.Number, galvoLor.AddInput),
                () => Add<AccessLevel, int>(item => item.Number, galvoLor.AddAccessLevel),
                () => Add<Account, int>(item => item.Number, galvoLor.AddAccount),
                () => Add<ReaderIndicatorsConfigSdk, Event.EEventType>(item => item.EventType, item => galvoLor.StoreReaderIndicator(item.ReaderIndicatorConfig, item.EventType))
            };

            if (Descriptor != null)
            {
                // This runs before any step and before the first cancellation check.
                galvoLor.SetDescriptor(Descriptor);
            }

            steps.Select((step, index) => new { step, index }).ToList().ForEach(item =>
            {
                // Cancellation is checked only between steps. A cancel therefore leaves the writes
                // of the steps already run in place.
                lifetimeInfo.Canceler.ThrowIfCancellationRequested();
                item.step();
                // Progress runs from 10 to 100 with integer division. With 17 steps, the first
                // reports 10 + 90 * 1 / 17 = 15 and the last reports 10 + 90 * 17 / 17 = 100.
                lifetimeInfo.Progress.Report(10 + 90 * (item.index + 1) / steps.Count);
            });
        }

        private void Remove<T, TKey>(Func<T, TKey> key, Action<TKey> remove)
        {
            // A record that keeps its key but changes its content is not removed here; only its
            // Add step writes it again.
            comparer.GetRemoved(key).ForEach(remove);
        }

        private void Add<T, TKey>(Func<T, TKey> key, Action<T> add)
        {
            comparer.GetChanged(key).ForEach(add);
        }
    }
}
