using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.XPO;
using DevExpress.Xpo;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    /// <summary>
    /// The time zones of Lenel's panels, each kept as the product's time zone of the same rules.
    /// </summary>
    internal sealed class TimeZonesManager : CommonManager
    {
        private Dictionary<short, TimeZoneXPO> panelTimeZones;

        public TimeZonesManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId)
            : base(unitOfWork, lenelReader, systemId)
        {
        }

        protected override int CalcLenelObjectsCount() => LenelReader.GetTimeZonesCount();

        /// <summary>
        /// The time zone of the panel (null: unknown); the panels' zones are read on the first call.
        /// </summary>
        public TimeZoneXPO Find(short panelId)
        {
            if (panelTimeZones == null)
                Import(GetTimeZonesForUpdate());
            return panelTimeZones.TryGetValue(panelId, out var timeZone) ? timeZone : null;
        }

        public Dictionary<short, TimeZoneInfo> GetTimeZonesForUpdate() => LenelReader.GetTimeZones();

        public void Import(Dictionary<short, TimeZoneInfo> timeZones)
        {
            var stored = new XPCollection<TimeZoneXPO>(Uow).ToList();
            panelTimeZones = timeZones.ToDictionary(item => item.Key, item =>
            {
                var serialized = item.Value.ToSerializedString();
                var timeZone = stored.FirstOrDefault(zone => zone.SerializedTimeZone == serialized);
                if (timeZone == null)
                    stored.Add(timeZone = new TimeZoneXPO(Uow) { SerializedTimeZone = serialized });
                return timeZone;
            });

            Uow.CommitChangesWithConstraint();
        }
    }
}
