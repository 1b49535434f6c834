/*
 * Each Get…ForUpload, ForUpdate or ForRemove method compares a dictionary of the recorded terminal
 * state with a Wanted… projection of the store, using DataUploaderHelper.GetChanges. The matching
 * Update, Add or Remove method then writes what the uploader actually sent back into that state.
 * Per-user parts are offered only for pins already present in data.Users and not refused in this
 * pass, so users must be handled first. Wanted parts come through Read, which DataBuilder answers
 * afresh every time and DataBuilderCache answers once per part name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Skuds.ZKSoftware.Interaction.ZKSoftwareTerminal
{
    /// <summary>
    /// Works out what an upload sends to a terminal: the differences between what the terminal
    /// holds (the data of the last upload) and what the store wants on it, the employees of the
    /// access levels of the terminal with their prints (of the terminal's algorithm), faces,
    /// photos and time zones. The
    /// uploader writes each part it sent back into the data, which then goes to the store.
    /// </summary>
    internal abstract class CommonDataBuilder
    {
        /// <summary>
        /// Supplies the access levels and the AlgoVersion that decide what is wanted.
        /// </summary>
        private readonly Device1XPO terminal;

        /// <summary>
        /// Users whose info the terminal refused in this pass; nothing of theirs is sent.
        /// </summary>
        private readonly HashSet<int> failedPins = new HashSet<int>();

        /// <summary>
        /// Holds the state the diffs are taken against; every Update, Add and Remove method edits
        /// it in place.
        /// </summary>
        private ZKDataTransaction data;

        protected CommonDataBuilder(ZKDataTransaction data, Device1XPO terminal)
        {
            this.data = data;
            this.terminal = terminal;
        }

        /// <summary>
        /// Reads one part of what the store wants on the terminal.
        /// </summary>
        protected abstract T Read<T>(string part, Func<T> read);

        /// <summary>
        /// Only the state is swapped; failedPins and any parts cached by DataBuilderCache stay as
        /// they were.
        /// </summary>
        public void SetData(ZKDataTransaction data)
        {
            this.data = data;
        }

        /// <summary>
        /// Serializes the state as JSON in UTF-8, including whatever the uploader has written back
        /// so far.
        /// </summary>
        public byte[] GetSerializedData()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
        }

        #region Users

        /// <summary>
        /// ToList fixes the result, so that later removing these users from data.Users does not
        /// disturb a query still reading it.
        /// </summary>
        public IEnumerable<User> GetUsersForRemove()
        {
            var wanted = WantedUsers;
            return data.Users.Values.Where(user => !wanted.ContainsKey(user.Key)).ToList();
        }

        /// <summary>
        /// A removed user takes all his data off the terminal with him.
        /// </summary>
        public void RemoveUsersFromData(IEnumerable<User> users)
        {
            // The user's key removes the entry from every per-user dictionary; a part the user
            // never had is simply skipped.
            foreach (var key in users.Select(user => user.Key))
            {
                data.Users.Remove(key);
                data.Rejims.Remove(key);
                data.Photos.Remove(key);
                data.FacesTemplates.Remove(key);
                data.UsersVremennieZoni.Remove(key);
            }

            // Prints are keyed per finger rather than per user, so they are found by pin instead.
            var pins = new HashSet<int>(users.Select(user => user.Pin));
            // ToList copies the matches first, because removing entries while enumerating Values
            // would throw.
            data.FingersPrints.Values.Where(item => pins.Contains(item.Pin)).ToList().ForEach(item => data.FingersPrints.Remove(item.Key));
        }

        /// <summary>
        /// Keeps only additions and changes; users to take off the terminal come from
        /// GetUsersForRemove.
        /// </summary>
        public IEnumerable<ZKDataTransaction.UserInfo> GetEmpsInfoForUpload()
        {
            return DataUploaderHelper.GetChanges(data.Users, WantedUsers.Values)
                .Where(item => item.ActionType != DataUploaderHelper.UploadActionType.Remove).ToList();
        }

        /// <summary>
        /// ChangesOfUsersOnTerminal offers a user's other data only once data.Users holds that pin,
        /// so this call comes before the per-user Get…ForUpload calls.
        /// </summary>
        public void UpdateUsersInfoData(List<ZKDataTransaction.UserInfo> users)
        {
            DataUploaderHelper.Apply(data.Users, users);
        }

        /// <summary>
        /// Nothing is removed from any list here. The pins join failedPins, which hides their data
        /// from ChangesOfUsersOnTerminal for as long as this builder lives.
        /// </summary>
        public void RemoveUsersFromUsersForUpload(List<ZKDataTransaction.UserInfo> users)
        {
            failedPins.UnionWith(users.Select(user => user.Pin));
        }

        #endregion

        #region Users' data

        /// <summary>
        /// Removals are dropped, so a mode leaves data.Rejims only together with its user in
        /// RemoveUsersFromData.
        /// </summary>
        public IEnumerable<ZKDataTransaction.UserRejim> GetRejimsForUpload()
        {
            return ChangesOfUsersOnTerminal(data.Rejims, WantedRejims, item => item.Pin)
                .Where(item => item.ActionType != DataUploaderHelper.UploadActionType.Remove);
        }

        public void UpdateRejimsData(IEnumerable<ZKDataTransaction.UserRejim> rejims)
        {
            DataUploaderHelper.Apply(data.Rejims, rejims);
        }

        /// <summary>
        /// Unlike modes, removals are kept here, so a photo no longer wanted is offered with the
        /// Remove action.
        /// </summary>
        public IEnumerable<ZKDataTransaction.PhotoData> GetPhotosForUpload()
        {
            return ChangesOfUsersOnTerminal(data.Photos, WantedPhotos, item => item.Pin);
        }

        public void UpdatePhotosData(IEnumerable<ZKDataTransaction.PhotoData> photos)
        {
            DataUploaderHelper.Apply(data.Photos, photos);
        }

        /// <summary>
        /// Removals are included; the uploader then reports deleted and written prints separately
        /// through the two methods below.
        /// </summary>
        public IEnumerable<DataUploaderHelper.FingerPrint> GetFingersPrintsForUpdate()
        {
            return ChangesOfUsersOnTerminal(data.FingersPrints, WantedFingersPrints, item => item.Pin);
        }

        public void RemoveFingersPrintsFromData(List<DataUploaderHelper.FingerPrint> fingersPrints)
        {
            // Prints are keyed per finger, so each one is removed by its own key.
            fingersPrints.ForEach(item => data.FingersPrints.Remove(item.Key));
        }

        public void AddFingersPrintsToData(List<DataUploaderHelper.FingerPrint> fingersPrints)
        {
            // Indexer assignment adds a new print or replaces the stored one that has the same
            // key.
            fingersPrints.ForEach(item => data.FingersPrints[item.Key] = item);
        }

        /// <summary>
        /// Removals are kept, as they are for photos.
        /// </summary>
        public IEnumerable<ZKDataTransaction.FaceTemplateData> GetFacesTemplatesForUpdate()
        {
            return ChangesOfUsersOnTerminal(data.FacesTemplates, WantedFacesTemplates, item => item.Pin);
        }

        public void UpdateFacesTemlatesData(List<ZKDataTransaction.FaceTemplateData> facesTemplates)
        {
            DataUploaderHelper.Apply(data.FacesTemplates, facesTemplates);
        }

        #endregion

        #region Time zones

        /// <summary>
        /// Of the diff, only removals are kept. ToList fixes them before
        /// RemoveVremennieZoniFromData edits the dictionary.
        /// </summary>
        public IEnumerable<VremennayaZona> GetVremennieZoniForRemove()
        {
            return DataUploaderHelper.GetChanges(data.VremennieZoni, WantedVremennieZoni.Values)
                .Where(item => item.ActionType == DataUploaderHelper.UploadActionType.Remove).ToList();
        }

        public void RemoveVremennieZoniFromData(IEnumerable<VremennayaZona> vremennieZoni)
        {
            vremennieZoni.ToList().ForEach(item => data.VremennieZoni.Remove(item.Key));
        }

        /// <summary>
        /// Takes the complement of GetVremennieZoniForRemove over the same diff. Ids follow the Oid
        /// order of the zones that are sent, so adding or dropping a zone can renumber the zones
        /// after it.
        /// </summary>
        public IEnumerable<VremennayaZona> GetVremennieZoniForUpload()
        {
            return DataUploaderHelper.GetChanges(data.VremennieZoni, WantedVremennieZoni.Values)
                .Where(item => item.ActionType != DataUploaderHelper.UploadActionType.Remove).ToList();
        }

        public void AddVremennieZoniToData(IEnumerable<VremennayaZona> vremennieZoni)
        {
            // Indexer assignment adds a new zone or overwrites the stored one with the same key.
            vremennieZoni.ToList().ForEach(item => data.VremennieZoni[item.Key] = item);
        }

        public IEnumerable<ZKDataTransaction.UserVremennieZoni> GetUsersVremennieZoniForUpload()
        {
            return ChangesOfUsersOnTerminal(data.UsersVremennieZoni, WantedUsersVremennieZoni, item => item.Pin);
        }

        public void UpdateUsersVremennieZoniData(IEnumerable<ZKDataTransaction.UserVremennieZoni> usersVremennieZoni)
        {
            DataUploaderHelper.Apply(data.UsersVremennieZoni, usersVremennieZoni);
        }

        #endregion

        #region What the store wants

        /// <summary>
        /// The employees of the terminal's access levels that are not dismissed and have a pin.
        /// </summary>
        private List<EmployerXPO> Employees
        {
            get
            {
                // Distinct is needed because an employee in two of the terminal's levels would
                // otherwise appear once per level. Employees with Uvolen set, or with a pin of
                // zero or below, are left out.
                return Read(nameof(Employees), () => terminal.AccessLevels.SelectMany(level => level.Employees)
                    .Where(employee => !employee.Uvolen.HasValue && employee.Pin > 0).Distinct().ToList());
            }
        }

        private Dictionary<string, ZKDataTransaction.UserInfo> WantedUsers
        {
            get
            {
                // A null password becomes empty text, and a card number of 0 becomes empty text
                // too; for example, 12345 becomes "12345". Enabled is true for every wanted user.
                // Two items with the same Key make ToDictionary throw.
                return Read(nameof(WantedUsers), () => Employees.Select(employee => new ZKDataTransaction.UserInfo
                {
                    Pin = employee.Pin,
                    Name = employee.FamiliyaPlusIniciali,
                    Password = employee.Password ?? string.Empty,
                    Privilege = (int)employee.Privilege,
                    Enabled = true,
                    CardNumber = employee.CardNumber == 0 ? string.Empty : employee.CardNumber.ToString()
                }).ToDictionary(item => item.Key));
            }
        }

        /// <summary>
        /// The identification mode of the first of the employee's levels that sets one.
        /// </summary>
        private List<ZKDataTransaction.UserRejim> WantedRejims
        {
            get
            {
                // Levels are taken in the order of terminal.AccessLevels. For example, modes
                // [None, Card, Pass] give Card. When no level sets a mode, FirstOrDefault yields
                // the enum's default value, and that value is sent as an int.
                return Read(nameof(WantedRejims), () => Employees.Select(employee => new ZKDataTransaction.UserRejim
                {
                    Pin = employee.Pin,
                    VerifyStyle = (int)LevelsOf(employee).Select(level => level.IdentificationMode)
                        .FirstOrDefault(mode => mode != EIdentificationMode.None)
                }).ToList());
            }
        }

        private List<ZKDataTransaction.PhotoData> WantedPhotos
        {
            get
            {
                // Employees whose picture converts to null bytes are skipped. The hash is taken
                // over the Base64 text of the bytes.
                return Read(nameof(WantedPhotos), () => Employees.Where(employee => employee.HasPhoto && employee.EmployerPhoto != null)
                    .Select(employee => new { employee.Pin, Photo = employee.EmployerPhoto.Picture.ImageToByteArray() })
                    .Where(item => item.Photo != null)
                    .Select(item => new ZKDataTransaction.PhotoData
                    {
                        Pin = item.Pin,
                        Photo = item.Photo,
                        Hash = CommonStatic.ComputeStringHash(Convert.ToBase64String(item.Photo))
                    }).ToList());
            }
        }

        private List<DataUploaderHelper.FingerPrint> WantedFingersPrints
        {
            get
            {
                // Only templates of the terminal's AlgoVersion are wanted. A recorded print of
                // another version is therefore missing from this list and comes out of the diff as
                // a removal.
                return Read(nameof(WantedFingersPrints), () => Employees.SelectMany(employee => employee.FingerPrints
                    .Where(item => item.IsFingerPrint && item.AlgoVersion == terminal.AlgoVersion && !string.IsNullOrEmpty(item.FingerWablon))
                    .Select(item => new DataUploaderHelper.FingerPrint
                    {
                        Pin = employee.Pin,
                        Index = item.Index,
                        Template = item.FingerWablon,
                        Hash = CommonStatic.ComputeStringHash(item.FingerWablon)
                    })).ToList());
            }
        }

        private List<ZKDataTransaction.FaceTemplateData> WantedFacesTemplates
        {
            get
            {
                // Each employee has at most one face; it is filtered like prints but without any
                // algorithm check.
                return Read(nameof(WantedFacesTemplates), () => Employees
                    .Where(employee => employee.FaceTemplate != null && employee.FaceTemplate.IsFaceTemplate && !string.IsNullOrEmpty(employee.FaceTemplate.FaceWablon))
                    .Select(employee => new ZKDataTransaction.FaceTemplateData
                    {
                        Pin = employee.Pin,
                        Template = employee.FaceTemplate.FaceWablon,
                        Hash = CommonStatic.ComputeStringHash(employee.FaceTemplate.FaceWablon)
                    }).ToList());
            }
        }

        /// <summary>
        /// The time zones of the terminal's access levels, numbered from 1 in the order of their
        /// Oids; a zone open on no day (the never zone) is not sent.
        /// </summary>
        private Dictionary<LogicalTimeZoneXPO, VremennayaZona> WantedVremennieZoni
        {
            get
            {
                // Example: levels with zones of Oid 7, 3, 7 and 9, where zone 9 is closed every
                // day. Distinct and OrderBy give 3, 7, 9. Zone 9 has all-zero intervals and drops
                // out, so 3 gets Id 1 and 7 gets Id 2. Numbering after the filter keeps the ids
                // without gaps.
                return Read(nameof(WantedVremennieZoni), () => terminal.AccessLevels.Select(level => level.TimeZone)
                    .Where(zone => zone != null).Distinct().OrderBy(zone => zone.Oid)
                    .Select(zone => new { zone, intervals = GetIntervals(zone) })
                    .Where(item => item.intervals.Any(digit => digit != '0'))
                    .Select((item, i) => new { item.zone, vremennayaZona = new VremennayaZona { Id = i + 1, Intervals = item.intervals } })
                    .ToDictionary(item => item.zone, item => item.vremennayaZona));
            }
        }

        private List<ZKDataTransaction.UserVremennieZoni> WantedUsersVremennieZoni
        {
            get
            {
                return Read(nameof(WantedUsersVremennieZoni), () =>
                {
                    // The zones are read once before the employee loop. With DataBuilder, reading
                    // them inside the lambda would rebuild them for each employee.
                    var zones = WantedVremennieZoni;
                    // Only zones kept above count, so a level with the never zone adds no id. For
                    // example, levels with zone ids 2, 1 and 1 give [1, 2]. An employee left with
                    // no ids is dropped.
                    return Employees.Select(employee => new ZKDataTransaction.UserVremennieZoni
                    {
                        Pin = employee.Pin,
                        VremennieZoni = LevelsOf(employee).Where(level => level.TimeZone != null && zones.ContainsKey(level.TimeZone))
                            .Select(level => zones[level.TimeZone].Id).Distinct().OrderBy(id => id).ToList()
                    }).Where(item => item.VremennieZoni.Any()).ToList();
                });
            }
        }

        private IEnumerable<UrovenDostupaXPO> LevelsOf(EmployerXPO employee)
        {
            // The order follows terminal.AccessLevels, and WantedRejims relies on it to pick the
            // first mode.
            return terminal.AccessLevels.Where(level => level.Employees.Contains(employee));
        }

        /// <summary>
        /// Each day of the week from Sunday as start and end, HHmm: the whole day in the always
        /// zone, else the day's first interval, or zeros for a closed day.
        /// </summary>
        private static string GetIntervals(LogicalTimeZoneXPO zone)
        {
            // The seven values counted from EDayType.Sunday are taken as the week's days. An
            // always zone gives "00002359" seven times, 56 characters in all.
            return string.Concat(Enumerable.Range((int)EDayType.Sunday, 7).Select(day =>
            {
                if (zone.TimeZoneType == EDefaultTimeZoneType.Always)
                {
                    return "00002359";
                }

                // Only the first interval of the day with both Start and End counts. For example,
                // intervals 09:00–13:00 and 14:00–18:00 on one day give just "09001300".
                var interval = zone.Intervals.FirstOrDefault(item => (int)item.DayType == day && item.Start.HasValue && item.End.HasValue);
                return interval == null ? "00000000" : ToHHmm(interval.Start.Value) + ToHHmm(interval.End.Value);
            }));
        }

        private static string ToHHmm(long milliseconds)
        {
            // The value is clamped to one millisecond before midnight. An end of 86400000 ms would
            // otherwise format as "0000", since "hh" shows only the hours part of the span;
            // clamped, it gives 23:59:59.999 and writes "2359".
            return TimeSpan.FromMilliseconds(Math.Min(milliseconds, (long)TimeSpan.FromDays(1).TotalMilliseconds - 1)).ToString("hhmm");
        }

        private List<T> ChangesOfUsersOnTerminal<T>(IDictionary<string, T> onTerminal, IEnumerable<T> wanted, Func<T, int> pin)
            where T : DataUploaderHelper.Item
        {
            // The diff is kept only for pins whose text is a key of data.Users and that are not in
            // failedPins. Both are checked when the call is made, so the filter reflects updates
            // made earlier in the pass.
            return DataUploaderHelper.GetChanges(onTerminal, wanted)
                .Where(item => data.Users.ContainsKey(pin(item).ToString()) && !failedPins.Contains(pin(item))).ToList();
        }

        #endregion
    }

    /// <summary>
    /// Reads the store each time a part is asked for.
    /// </summary>
    internal sealed class DataBuilder : CommonDataBuilder
    {
        public DataBuilder(ZKDataTransaction data, Device1XPO terminal)
            : base(data, terminal)
        {
        }

        protected override T Read<T>(string part, Func<T> read)
        {
            // Nothing is cached, so each access rebuilds its part from the store's current state.
            return read();
        }
    }

    /// <summary>
    /// Reads each part of the store once: the dry run of an incremental upload reads them, and
    /// the real pass that follows uses what it read.
    /// </summary>
    internal sealed class DataBuilderCache : CommonDataBuilder
    {
        /// <summary>
        /// Keyed by part name, with values stored as object and cast back in Read.
        /// </summary>
        private readonly Dictionary<string, object> cache = new Dictionary<string, object>();

        public DataBuilderCache(ZKDataTransaction data, Device1XPO terminal)
            : base(data, terminal)
        {
        }

        protected override T Read<T>(string part, Func<T> read)
        {
            object value;
            // A part read once returns the same instance from then on, even after SetData, so a
            // store change between the dry run and the real pass is not seen. A null result is
            // cached as well.
            if (!cache.TryGetValue(part, out value))
            {
                cache[part] = value = read();
            }

            return (T)value;
        }
    }
}
