/*
 * Converts SDK logical time zones into numbered device time zones and time intervals, and
 * accumulates them across calls. Each public build method hands groups of SDK zones to one shared
 * routine. That routine keys each group by its member identifiers and gathers the distinct
 * start/stop pairs for each day type. It then numbers the new zones and intervals after those
 * already stored. The three public collections begin with a reserved entry 0 and only grow, so
 * later calls continue the numbering of earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.Shared.Convertors;
using MoreLinq;
using DateTimeZone = TallaRen.GalvoLor.Data.TimeZone;
using SdkTimeZone = TallaRen.Timex.SDKService.SDKClasses.LogicalTimeZone;
namespace TallaRen.Timex.MelradexPlugin.MelradexUploader
{
    internal sealed class DataTimeZone
    {
        internal DataTimeZone()
        {
            // Entry 0 is reserved under the empty key, so the first real zone is numbered 1.
            TimeZonesDictionary = new Dictionary<string, byte> { { string.Empty, 0 } };
            TimeZones = new List<DateTimeZone> { new DateTimeZone { Number = 0 } };
            // Interval 0 is a zero-length placeholder, so new interval numbers start at
            // TimeIntervals.Count, which is 1 on the first call.
            TimeIntervals = new List<TimeInterval> { new TimeInterval { Number = 0, Start = TimeSpan.Zero, Stop = TimeSpan.Zero } };
        }

        public Dictionary<string, byte> TimeZonesDictionary { get; }
        public List<DateTimeZone> TimeZones { get; }
        public List<TimeInterval> TimeIntervals { get; }

        /// <summary>
        /// Maps each of the eight day types to the matching interval list of a device zone, so a
        /// grouped day can be filled without a switch.
        /// </summary>
        private readonly Dictionary<SDKService.SDKClasses.EDayType, Func<DateTimeZone, List<ushort>>> melradexDayIntervalsDict = new Dictionary<SDKService.SDKClasses.EDayType, Func<DateTimeZone, List<ushort>>>
        {
            { SDKService.SDKClasses.EDayType.Monday, zone => zone.MondayIntervals },
            { SDKService.SDKClasses.EDayType.Tuesday, zone => zone.TuesdayIntervals },
            { SDKService.SDKClasses.EDayType.Wednesday, zone => zone.WednesdayIntervals },
            { SDKService.SDKClasses.EDayType.Thursday, zone => zone.ThursdayIntervals },
            { SDKService.SDKClasses.EDayType.Friday, zone => zone.FridayIntervals },
            { SDKService.SDKClasses.EDayType.Saturday, zone => zone.SaturdayIntervals },
            { SDKService.SDKClasses.EDayType.Sunday, zone => zone.SundayIntervals },
            { SDKService.SDKClasses.EDayType.Holiday, zone => zone.HolidayIntervals }
        };

        public void BuildSeparateTimeZone(IEnumerable<SdkTimeZone> zones)
        {
            // Batch(1) wraps each zone in its own one-element group, so each zone gets its own key
            // and device zone.
            BuildTimeZonesAndIntervals(zones.Batch(1));
        }

        public void BuildGroupTimeZone(IEnumerable<IEnumerable<SdkTimeZone>> zonesByGroup)
        {
            // Each inner sequence becomes one device zone whose key joins the keys of all its
            // members.
            BuildTimeZonesAndIntervals(zonesByGroup);
        }

        /// <summary>
        /// Заполнение списка временных зон Смартека смартечными временными зонами.
        /// В словарь временных зон Смартека записываются соответсвия между временной зоной Timex и её индексом в Смартеке.
        /// Заполнение списка интервалов времени Смартека смартечными интервалами.
        /// В словарь интервалов времени Смартека записываются соответсвия между интервалом времени Смартека и его индексом в Смартеке.
        /// </summary>
        private void BuildTimeZonesAndIntervals(IEnumerable<IEnumerable<SdkTimeZone>> zonesByGroup)
        {
            // Groups that produce the same key collapse to the first one, and ordering by key
            // makes the numbering independent of input order. Days missing a start or end are
            // dropped, and repeated start/stop pairs within a day type are removed.
            var grouppedZones = zonesByGroup
                .Select(item => item.OrderBy(GetTimeZoneKey))
                .ToList()
                .Select(vz =>
                {
                    var list = vz.ToList();
                    return new
                    {
                        timeZoneKey = GetTimeZoneKey(list),
                        intervalsByDay = list.SelectMany(zone => zone.Days)
                            .Where(day => day.Start.HasValue && day.End.HasValue)
                            .GroupBy(gr => gr.DayType)
                            .Select(gr => new
                            {
                                day = gr.Key,
                                itervals = gr
                                    .Select(intv => new
                                    {
                                        start = intv.Start,
                                        stop = intv.End
                                    })
                                    .Distinct()
                            })
                    };
                })
                .ToList()
                .DistinctBy(item => item.timeZoneKey)
                .OrderBy(item => item.timeZoneKey)
                .ToList();

            // Numbers each distinct start/stop pair across all groups, offset by the intervals
            // already stored. For example, with only the placeholder stored, three new pairs get
            // 1, 2 and 3.
            var timeIntervalsDictionary = grouppedZones
                .SelectMany(item => item.intervalsByDay)
                .SelectMany(item => item.itervals)
                .Distinct()
                .Select((key, index) => new { key, index })
                .ToDictionary(arg => arg.key, arg => (ushort)(arg.index + TimeIntervals.Count)); // Сдвиг в интервалах

            foreach (var timezone in grouppedZones)
            {
                // A key seen in an earlier call keeps its original number and is not added again.
                if (TimeZonesDictionary.ContainsKey(timezone.timeZoneKey))
                {
                    continue;
                }

                // The dictionary count is the next free number, because numbers are handed out
                // densely from 0.
                var numTimeZone = TimeZonesDictionary.Count;
                CheckTimeZonesCount(numTimeZone);
                TimeZonesDictionary[timezone.timeZoneKey] = (byte)numTimeZone;

                var melradexTimeZone = new DateTimeZone { Number = (byte)numTimeZone };

                MoreEnumerable.ForEach(timezone.intervalsByDay, interval =>
                    {
                        var dayIntervalsList = melradexDayIntervalsDict[interval.day](melradexTimeZone);

                        // Interval numbers for each day are appended in ascending order.
                        dayIntervalsList
                            .AddRange(interval
                                .itervals
                                .Select(item => timeIntervalsDictionary[new { item.start, item.stop }])
                                .OrderBy(item => item)
                                .ToList());
                    });
                TimeZones.Add(melradexTimeZone);
            }

            // Start and stop are read as milliseconds; the day filter above guarantees both have
            // values.
            TimeIntervals.AddRange(timeIntervalsDictionary.Select(item => new TimeInterval
            {
                Number = item.Value,
                Start = TimeSpan.FromMilliseconds(item.Key.start.Value),
                Stop = TimeSpan.FromMilliseconds(item.Key.stop.Value)
            }));
        }

        private static void CheckTimeZonesCount(int numTimeZone)
        {
            // Numbers 0 to 255 fit in a byte, so a 257th entry, which would get number 256, is
            // rejected.
            if (numTimeZone > Byte.MaxValue)
            {
                throw new ArgumentException($"Попытка загрузить {numTimeZone} временных зон. Превышен максимальный лимит {byte.MaxValue + 1} временных зон.");
            }
        }

        internal static string GetTimeZoneKey(IEnumerable<SdkTimeZone> zones)
        {
            // Duplicates are removed with SdkComparer and members are sorted by decoded Oid before
            // joining with "|", so the same set of zones always yields the same key.
            return string.Join("|", zones
                   .Distinct(new Snapshot.Common.SdkComparer<SdkTimeZone>())
                   .OrderBy(item => item.Oid.Decode())
                   .Select(GetTimeZoneKey));
        }

        private static string GetTimeZoneKey(SdkTimeZone zone)
        {
            return Common.Common.TranslateTimeZoneKey(zone.Oid);
        }
    }
}
