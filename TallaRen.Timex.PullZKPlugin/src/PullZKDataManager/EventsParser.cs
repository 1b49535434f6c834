using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.XPO.Events;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using ZkTecoDevice = TallaRen.Timex.PullZKPlugin.Device.Device;
using Record = TallaRen.Timex.PullZKPlugin.Device.Device.Record;

namespace TallaRen.Timex.PullZKPlugin.PullZKDataManager
{
    /// <summary>
    /// Stores the panel's event records as events of the data model: each of the door it names
    /// (the AccessPoint element with that number), or of the panel. A pass, a remote opening and
    /// a denial are told apart by the record's event type.
    /// </summary>
    internal sealed class EventsParser
    {
        /// <summary>
        /// Event types of the panel's records: a pass (with card, finger or both), and the door
        /// opened from the software.
        /// </summary>
        private static readonly int[] PassEventTypes = { 0, 1, 3, 14 };
        private const int RemoteOpenEventType = 8;

        public void ParseEvents(IElementContainer container, ZkTecoDevice device, List<Record> records, LifetimeProgress progress)
        {
            this.Store(container, records, () => progress.IncrementCurrentProgress(1));
        }

        public void ParseRealtimeEvents(IElementContainer container, ZkTecoDevice device, List<Record> records, ICanceler canceler)
        {
            this.Store(container, records, canceler.ThrowIfCancellationRequested);
        }

        private void Store(IElementContainer container, List<Record> records, System.Action afterRecord)
        {
            using (var uow = new UnitOfWork())
            {
                var panel = uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator("ID", container.Id));
                var doors = container.SelfWithChildren().Where(item => item.Type == EType.AccessPoint && item.Settings != null)
                    .GroupBy(item => item.GetNumber()).ToDictionary(item => item.Key, item => item.First().Id);
                foreach (var record in records)
                {
                    string doorId;
                    var source = doors.TryGetValue(record.DoorID, out doorId)
                        ? uow.FindObject<ExternalSystemObjectXPO>(new BinaryOperator("ID", doorId)) ?? panel
                        : panel;
                    var type = PassEventTypes.Contains(record.EventType)
                        ? EEventType.DoorWasOpened
                        : record.EventType == RemoteOpenEventType ? EEventType.NonAlarmCommandDone : EEventType.ExternalSystemEvent;
                    var time = ZkTecoDevice.ConvertTime(record.Time_second);
                    var description = $"Door {record.DoorID}: event {record.EventType}, PIN {record.Pin}, card {record.Cardno}, verified by {record.Verified}";
                    // A record is stored once: the description tells records apart by the card too (unknown cards all have PIN 0).
                    if (source != null && new XPCollection<ExternalSystemEventXPO>(uow, CriteriaOperator.And(new BinaryOperator("Source", source),
                            new BinaryOperator("TimeUTC", time), new BinaryOperator("ID", record.Pin.ToString()), new BinaryOperator("Type", type),
                            new BinaryOperator("Description", description))).Count == 0)
                    {
                        new ExternalSystemEventXPO(uow)
                        {
                            Source = source,
                            TimeUTC = time,
                            Type = type,
                            ID = record.Pin.ToString(),
                            Description = description
                        };
                    }

                    afterRecord();
                }

                uow.CommitChanges();
            }
        }
    }
}
