using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using LevelDB;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Database;
using TallaRen.Timex.Common.Hash;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.LenelPlugin.ExternalSystem.Settings;
using TallaRen.Timex.LenelPlugin.Lenel.Classes;
using TallaRen.Timex.LenelPlugin.Lenel.Managers;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupRazreshen;
using TallaRen.Timex.Shared.XPO.Events.AccessControlEvents.DostupZapreshen;
using TallaRen.Timex.Shared.XPO.Events.Oblast;
using TallaRen.Timex.Shared.XPO.Events.WorktimeEvents;
using TallaRen.Timex.Shared.XPO.Source.TochkiRegistracii;
using EventTypeGroup = TallaRen.Timex.LenelPlugin.Lenel.LinqReader.EventTypeGroup;

namespace TallaRen.Timex.LenelPlugin.Lenel
{
    /// <summary>
    /// What the Lenel plugin's parts share: its connection settings as encrypted text, the mapping of
    /// Lenel's events to the product's events, the photos of employees and the place of its cache.
    /// </summary>
    internal static class CommonStatic
    {
        private const string SettingsKey = "TallaRen.Timex.LenelPlugin";

        /// <summary>
        /// The longest side of a photo when the import checks photo sizes; larger photos are scaled down.
        /// </summary>
        private const int MaxPhotoSide = 800;

        public static string EncryptSerializeProperties(SqlConnectionProperties properties)
            => Encryptor.Encrypt(JsonConvert.SerializeObject(properties), SettingsKey, true);

        /// <summary>
        /// The JSON of the connection properties (null when the text was not made by EncryptSerializeProperties).
        /// </summary>
        public static string DecryptProperties(string settings) => Encryptor.Decrypt(settings, SettingsKey, true);

        /// <summary>
        /// The folder of the plugin's key-value cache (change versions, photo hashes).
        /// </summary>
        public static string GetCacheDBPath()
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Timex", "LenelCache");

        /// <summary>
        /// Stores each event (id "MACHINE_SERIALNUM") not stored yet with this integration key, at its
        /// registration point and in its panel's time zone: the granted ones as access granted, with a
        /// worktime event where the point is the entry or exit of a working area and an area event where
        /// that working area leads into an area; the denied ones as their reason; an event of an employee
        /// not imported as an unknown identifier. Events at unknown registration points are left out.
        /// </summary>
        public static void CreateEvents(TimexUnitOfWork uow, IEnumerable<EventL> events, EmployeesManager employeesManager,
            RegPointsManager regPointsManager, TimeZonesManager timeZonesManager, IntegrationKeyXPO integrationKey, bool isRealtime)
        {
            var list = events.ToList();
            var ids = list.Select(GetEventId).ToList();
            var stored = new HashSet<string>(new XPCollection<AccessControlEvent1XPO>(uow, CriteriaOperator.And(
                    new BinaryOperator(nameof(AccessControlEvent1XPO.IntegrationKey), integrationKey), new InOperator(nameof(AccessControlEvent1XPO.ID), ids)))
                .Select(item => item.ID));
            foreach (var item in list.Where(item => stored.Add(GetEventId(item))))
            {
                var point = regPointsManager.Find(RegPointsManager.GetKey(item.MACHINE, item.DEVID));
                if (point == null || !LinqReader.EventTypeIdents.TryGetValue(item.TYPE ?? string.Empty, out var group))
                    continue;
                var timeZone = timeZonesManager.Find(item.TIMEZONE);
                var employee = employeesManager.Find(item.EMPID);
                var ev = employee == null ? new NeizvestniyIdentificatorEvent1XPO(uow) : CreateEvent(uow, group);
                ev.IntegrationKey = integrationKey;
                ev.ID = GetEventId(item);
                ev.Employer = employee;
                ev.Source = point;
                ev.CardNumber = (ulong)item.CARDNUM;
                ev.IsRealtime = isRealtime;
                SetTime(ev, timeZone, item.EVENT_TIME_UTC);
                if (ev is DostupRazreshenEvent1XPO && group != EventTypeGroup.AccessGrandedNoEntryMade)
                    CreateWorktimeAndAreaEvents(uow, ev, point);
            }

            uow.CommitChangesWithConstraint();
        }

        /// <summary>
        /// Sets each photo as its employee's photo, unless the cache holds the hash of that photo as the
        /// one set before.
        /// </summary>
        public static void UpdatePhotos(TimexUnitOfWork uow, EmployeesManager employeesManager, ImportSettings importSettings,
            IEnumerable<PhotoL> photos, DB cacheDatabase)
        {
            if (!importSettings.ImportPhotos)
                return;
            foreach (var photo in photos.Where(item => item.Photo != null))
            {
                var employee = employeesManager.Find(photo.ID);
                if (employee == null)
                    continue;
                var key = $"LenelPhoto_{employee.ExternalSystemID}_{photo.ID}";
                var hash = Common.Others.CommonStatic.ComputeStringHash(Convert.ToBase64String(photo.Photo));
                if (employee.HasPhoto && cacheDatabase.Get(key) == hash)
                    continue;
                try
                {
                    using (var stream = new MemoryStream(photo.Photo))
                    using (var image = Image.FromStream(stream))
                    {
                        var picture = importSettings.CheckPhotoSize ? FitSize(image) : new Bitmap(image);
                        if (employee.EmployerPhoto == null)
                            employee.EmployerPhoto = new ImageXPO(uow);
                        employee.EmployerPhoto.Picture = picture;
                        employee.HasPhoto = true;
                    }
                }
                catch (ArgumentException exception)
                {
                    exception.Log();
                    continue;
                }

                uow.CommitChangesWithConstraint();
                cacheDatabase.Put(key, hash);
            }
        }

        private static string GetEventId(EventL item) => item.MACHINE + "_" + item.SERIALNUM;

        private static AccessControlEvent1XPO CreateEvent(Session session, EventTypeGroup group)
        {
            switch (group)
            {
                case EventTypeGroup.AccessGrandedIntrusion:
                    return new DostupRazreshenEmergencyCodeEventXPO(session);
                case EventTypeGroup.AccessDeniedInactiveBadge:
                    return new IstekSrokDeystviyaEventXPO(session);
                case EventTypeGroup.AccessDeniedInvalidTimeZone:
                    return new NevernayaVremennayaZonaEvent1XPO(session);
                case EventTypeGroup.AccessDeniedInvalidAccessLevel:
                case EventTypeGroup.AccessDeniedPassback:
                case EventTypeGroup.AccessDenied:
                    return new NeverniyUrovenDoostupaEvent1XPO(session);
                default:
                    return new DostupRazreshenEvent1XPO(session);
            }
        }

        private static void SetTime(AccessControlEvent1XPO ev, TimeZoneXPO timeZone, DateTime timeUtc)
        {
            if (timeZone == null)
                ev.TimeUTC = timeUtc;
            else
                ev.SetTZAndTimeInTZ(timeZone, TimeZoneInfo.ConvertTimeFromUtc(timeUtc, timeZone.TimeZoneInfo));
        }

#pragma warning disable 612, 618
        private static void CreateWorktimeAndAreaEvents(TimexUnitOfWork uow, AccessControlEvent1XPO ev, TochkaRegistraciiXPO point)
        {
            var workingArea = point.RabochayaOblastVxoda ?? point.RabochayaOblastVixoda;
            if (workingArea == null)
                return;
            var worktime = new WorktimeEvent2XPO(uow)
            {
                IntegrationKey = ev.IntegrationKey,
                Employer = ev.Employer,
                Source = point,
                EventType = point.RabochayaOblastVxoda != null ? WorktimeEvent2XPO.EEventType.Enter : WorktimeEvent2XPO.EEventType.Exit,
                TimeZone = ev.TimeZone,
                TimeSource = ev.TimeSource,
                TimeUTC = ev.TimeUTC
            };
            ev.Employer.UpdateWorktimeTypeIfNeed(worktime);
            var area = point.RabochayaOblastVxoda?.OblastiVxoda.FirstOrDefault();
            if (area == null)
                return;
            var areaEvent = new VhodVOblastEvent1XPO(uow)
            {
                IntegrationKey = ev.IntegrationKey,
                Employer = ev.Employer,
                Oblast = area,
                Source = point,
                TimeZone = ev.TimeZone,
                TimeSource = ev.TimeSource,
                TimeUTC = ev.TimeUTC
            };
            ev.Employer.UpdateOblastIfNeed(areaEvent);
        }
#pragma warning restore 612, 618

        /// <summary>
        /// The image, scaled down to MaxPhotoSide where a side is longer.
        /// </summary>
        private static Image FitSize(Image image)
        {
            var scale = Math.Min(1.0, (double)MaxPhotoSide / Math.Max(image.Width, image.Height));
            return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
        }
    }
}
