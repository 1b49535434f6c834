/*
 * Assembles a DataSnapshot of device configuration for one controller from the element tree, the
 * SDK and employee data. BuildSnapshot is the only entry point and fixes the call order: reader
 * rules and door time zones must exist before doors are built, employee time zones must be
 * registered before access levels look up zone numbers, and access levels must be numbered before
 * accounts refer to them. State is shared through instance fields: the snapshot being filled, the
 * time zone data with its zone-number dictionary, and the map from an employee's access-level set
 * key to its device access-level number. Each call starts a fresh snapshot and fresh time zone
 * data.
 */
namespace TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot
{
  using TallaRen.ArmoGet.ArmoLib.LinqEx;
  using TallaRen.GalvoLor;
  using TallaRen.Timex.Common.CommonExtensions;
  using TallaRen.Timex.Common.ExternalSystems;
  using TallaRen.Timex.Common.Others;
  using TallaRen.Timex.SDK.ExternalSystem;
  using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
  using TallaRen.Timex.Shared.Convertors;
  using TallaRen.Timex.SDKInternal.Common;
  using TallaRen.Timex.SDKService.SDKClasses;
  using TallaRen.Timex.MelradexPlugin.Common;
  using TallaRen.Timex.MelradexPlugin.MelradexUploader.ReaderIndication;
  using TallaRen.Timex.MelradexPlugin.MelradexUploader.Snapshot.Common;
  using MoreLinq;
  using Newtonsoft.Json;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using ZoneAndAccessMode =
              TallaRen.GalvoLor.Data.AccessLevel.ZoneAndAccessMode;

  internal sealed class SnapshotBuilder
  {
    private readonly IElementContainer root;
    /// <summary>
    /// Controller number passed to the reader indication query; the other steps do not use it.
    /// </summary>
    private readonly uint systemNumber;
    /// <summary>
    /// Maps the key from GetAggregationAccessLevelNumber to the consecutive number, starting at 1,
    /// given to that device access level. It is null until BuildAccessLevels runs, so BuildAccounts
    /// must come after it.
    /// </summary>
    private Dictionary<string, int> accessLevelsNumberDictionary;
    private DataSnapshot snapshot;
    /// <summary>
    /// Holds the door and employee time zones and intervals plus TimeZonesDictionary, which doors
    /// and access levels use to find zone numbers.
    /// </summary>
    private DataTimeZone timeZonesData;

    //внимание : если это время будет меняться. то необходимо делать это время константой где-то на далеком аппарате. выделил в отдельное поле, чтобы быстро найти потом в случае замены
    private readonly DateTime cardActivationTime = new DateTime(2000, 1, 1);

    public SnapshotBuilder(IElementContainer root, uint systemNumber)
    {
      this.root = root;
      this.systemNumber = systemNumber;
    }
    internal DataSnapshot BuildSnapshot()
    {
      this.snapshot = new DataSnapshot();

      // Elements with status Added are left out, so every step below sees only elements with other
      // statuses.
      var tree = this.root.SelfWithChildren().Where(
        item =>
           item.SynchronizationStatus != ESynchronizationStatus.Added).ToList();

      // Reader rules go in first because BuildDoors reads their numbers back from the snapshot.
      this.BuildReadersRules();

      this.timeZonesData = new DataTimeZone();

      // One SDK wrapper serves both the door time zone query and the holiday calendar query, and
      // it is disposed after the last step.
      using (var sdk = new SdkWrapper())
      {
        this.BuildTimeZoneFromDoors(tree, sdk);
        this.BuildDoors(tree);
        this.BuildInputs(tree);

        var employees = DeviceDataProviderSingleton.Instance.GetEmps();

        var empAccessLevels = GetAccessLevelsByEmployees(employees).ToList();

        this.BuildTimeZonesForEmployees(empAccessLevels, tree);

        // Copied only after both door and employee time zones are registered, so the snapshot
        // holds all of them.
        CopyTimeZonesToSnapshot();

        this.BuildAccessLevels(empAccessLevels, tree);

        // Must follow BuildAccessLevels, which fills the number dictionary this step filters on
        // and looks up.
        this.BuildAccounts(employees);

        this.BuildHolydays(sdk);

        this.BuildReaderIndications();
      }

      return this.snapshot;
    }

    /// <summary>
    /// Sorting employees and each employee's access levels by decoded Oid keeps the order, and so
    /// the access-level numbers assigned later, the same for the same data.
    /// </summary>
    private static IEnumerable<IOrderedEnumerable<AccessLevel>> GetAccessLevelsByEmployees(IEnumerable<Employee> employees)
    {
      return employees
        .OrderBy(item => item.Oid.Decode())
        .Select(item => item.AccessLevels.OrderBy(al => al.Oid.Decode()));
    }

    /// <summary>
    /// Flattens the sub access levels, keeps those whose system object is a reader present in the
    /// tree, and groups them per reader using SdkComparer for equality. Groups come out ordered by
    /// the reader's decoded Oid, and readers missing from the filtered tree never produce a group.
    /// </summary>
    private static IEnumerable<IGrouping<TimexSystem, SubAccessLevel>> GroupByAccessLevel(IEnumerable<AccessLevel> accessLevels,
                                                                                     IEnumerable<IElementContainer> tree)
    {
      var readersIds = new HashSet<string>(tree.Where(item => item.Element.Type == EType.Reader).Select(item => item.Id));

      return accessLevels.SelectMany(item => item.SubAccessLevels).Where(item => readersIds.Contains(item.SystemObject.ID)).GroupBy(
          item => item.SystemObject,
          item => item,
          new SdkComparer<TimexSystem>()).OrderBy(
                                                  item =>
                                                      ((Source)item.Key).
                                                          Oid.
                                                          Decode());
    }

    private void BuildReaderIndications()
    {
      this.snapshot.AddRange(
        ReaderIndicatorsBuilder.Build(DeviceDataProviderSingleton.Instance.GetReaderIndication(this.systemNumber)));
    }

    private void BuildAccounts(IEnumerable<Employee> employees)
    {
      // Only employees whose access-level set produced a device access level get an account, so an
      // employee whose levels reference no reader in the tree is dropped here. An empty or null
      // password gives PIN 0, and a non-numeric one makes Convert.ToInt32 throw FormatException.
      // Missing card validity dates fall back to cardActivationTime and DateTime.MaxValue.
      this.snapshot.AddRange(employees.Where(item => this.accessLevelsNumberDictionary.ContainsKey(GetAggregationAccessLevelNumber(item.AccessLevels)))
                                      .OrderBy(item => item.Oid.Decode())
        .Select((item, index) => new TallaRen.GalvoLor.Data.Account
          {
            Number = item.Pin,
            Card1Number = item.CardNumber,
            Card1Pin = string.IsNullOrEmpty(item.Password) ? 0 : Convert.ToInt32(item.Password),
            AccessLevel1 = this.accessLevelsNumberDictionary[GetAggregationAccessLevelNumber(item.AccessLevels)],
            Card1ActivationTime = item.CardValidStartDate ?? this.cardActivationTime,
            Card1DeactivationTime = item.CardValidEndDate ?? DateTime.MaxValue
          }).ToList());
    }

    private void BuildHolydays(SdkWrapper wrapper)
    {
      const int MaxHolidayCount = 32;
      // Only the first calendar returned is used, and only holidays dated today or later are sent.
      var holydays = new TallaRen.GalvoLor.Data.Holidays(wrapper.GetData((sdk, session) => sdk.GetPackCalendars(session, 1, 0, null))[0].Holidays.Where(item => item.Date.Date >= DateTime.Today).Select(item => item.Date));

      // More than 32 upcoming holidays aborts the whole snapshot build with ArgumentException
      // instead of trimming the list.
      if (holydays.Count > MaxHolidayCount)
      {
        throw new ArgumentException($"Превышен лимит {MaxHolidayCount} праздников загружаемых на устройство.");
      }

      this.snapshot.Add(holydays);
    }

    private void BuildAccessLevels(
      IEnumerable<IOrderedEnumerable<AccessLevel>> empAccessLevels,
      IList<IElementContainer> tree)
    {
      var access = tree.Where(item => item.Element.Type == EType.Reader).ToList();

      // Maps each reader element id to the reader number stored in its JSON settings; ToDictionary
      // throws if two readers share an id.
      var readersIds = access.ToDictionary(
                                               item => item.Id,
                                               item =>
                                                   JsonConvert
                                                       .DeserializeObject<Plugin.Properties.NumberProperties>(item.Settings).Number);

      Dictionary<string, List<int>> id_Oid;

      // Readers whose ServiceSettings hold a JSON list of access-level IDs are the trigger-mode
      // readers; a list that deserializes to null is skipped.
      var subCccessLevelsOidsWithTriggerMode = access
          .Where(item => !string.IsNullOrEmpty(item.ServiceSettings))
          .Select(item => new { ReaderNum = readersIds[item.Id], AccessLevels = JsonConvert.DeserializeObject<List<string>>(item.ServiceSettings) })
          .Where(item => item.AccessLevels != null).ToList();

      using (var sess = new TimexUnitOfWork())
      {
        // One database query resolves every listed access-level ID to the Oids of its sub access
        // levels.
        id_Oid = sess
                 .InOperator<TallaRen.Timex.Shared.XPO.UrovenDostupaXPO, string>(
                     "ID", subCccessLevelsOidsWithTriggerMode.SelectMany(item => item.AccessLevels).ToList(), null)
                 .ToDictionary(item => item.ID, value => value.SubAccessLevels.Select(item => item.Oid).ToList());
      }

      // This is lazy: id_Oid is indexed only when trigger flags are computed below, so an ID with
      // no match in the database throws KeyNotFoundException there.
      var subCccessLevelsOidsWithTriggerModeDecoded =
          subCccessLevelsOidsWithTriggerMode.Select(
                                                    item =>
                                                    new
                                                        {
                                                            item.ReaderNum,
                                                            AccessLevels =
                                                            item.AccessLevels.SelectMany(
                                                                acId => id_Oid[acId])
                                                        });

      this.accessLevelsNumberDictionary = new Dictionary<string, int>();

      // Each employee's ordered access-level set becomes at most one device access level.
      MoreEnumerable.ForEach(empAccessLevels,
        (al, index) =>
          {
            var sals = al.ToList();
            // One entry per reader. The access mode comes from the first sub access level in the
            // group, and the zone number comes from the group time zone registered earlier for
            // those time zones. Trigger mode is on when that reader's trigger list shares an Oid
            // with the group's sub access levels.
            var zoneAndAccessModes =
              GroupByAccessLevel(sals, tree)
                .Select(
                  item => new ZoneAndAccessMode
                  {
                    ReaderNumber = readersIds[item.Key.ID],
                    AccessMode = GetMelradexAccessMode(item.First().IdentificationMode),
                    ZoneNumber = this.timeZonesData.TimeZonesDictionary[DataTimeZone.GetTimeZoneKey(
                      item
                        .Select(sal => sal.TimeZone)
                    )],
                    IsTriggerModeOn = subCccessLevelsOidsWithTriggerModeDecoded.FirstOrDefault(
                                                                                   trigger => trigger.ReaderNum == readersIds[item.Key.ID])
                                                                               ?.AccessLevels?.Intersect(item.Select(subAL => subAL.Oid.Decode())).Any() ?? false
                  }).ToList();

            // The key does not depend on order, so employees with the same access levels share one
            // device access level.
            var n = GetAggregationAccessLevelNumber(sals);

            // A set already numbered is not added twice, and a set with no reader entries gets no
            // number, which later keeps its employees out of BuildAccounts.
            if (this.accessLevelsNumberDictionary.ContainsKey(n) ||
                zoneAndAccessModes.IsEmpty())
            {
              return;
            }
            // Numbers are consecutive from 1: the first unique set gets 1, the second gets 2, and
            // so on.
            this.accessLevelsNumberDictionary.Add(n, this.accessLevelsNumberDictionary.Count + 1);

            this.snapshot.Add(
              new TallaRen.GalvoLor.Data.AccessLevel { Number = this.accessLevelsNumberDictionary[n] }.Do(
                                                                                   item => item.ZoneAndAccessModes.AddRange(zoneAndAccessModes)));
          });
    }

    private void CopyTimeZonesToSnapshot()
    {
      this.snapshot.AddRange(this.timeZonesData.TimeZones);
      this.snapshot.AddRange(this.timeZonesData.TimeIntervals);
    }

    /// <summary>
    /// For each employee, groups sub access levels per reader and registers each group's distinct
    /// time zones as one combined zone, whose number BuildAccessLevels later looks up using the
    /// same grouping.
    /// </summary>
    private void BuildTimeZonesForEmployees(
      IEnumerable<IOrderedEnumerable<AccessLevel>> empAccessLevels,
      IList<IElementContainer> tree)
    {
      //временные зоны для сотрудников
      this.timeZonesData.BuildGroupTimeZone(empAccessLevels.SelectMany(item => GroupByAccessLevel(item, tree))
        .Select(item => item.Select(sal => sal.TimeZone).Distinct(new SdkComparer<LogicalTimeZone>())));
    }

    /// <summary>
    /// Joins the sorted decoded Oids with a pipe, so the same set of access levels in any order
    /// yields the same string.
    /// </summary>
    private static string GetAggregationAccessLevelNumber(IEnumerable<AccessLevel> accessLevels)
    {
      return
        string.Join(
          "|",
          accessLevels.Select(item => item.Oid.Decode()).OrderBy(item => item));
    }

    private void BuildInputs(IList<IElementContainer> tree)
    {
      this.snapshot.AddRange(global::TallaRen.Timex.MelradexPlugin.Common.Common.GetInputs(tree));
    }

    /// <summary>
    /// Registers each time zone referenced by access point settings as its own zone. The ID list is
    /// computed inside the SDK callback, and a null SDK result counts as no zones.
    /// </summary>
    private void BuildTimeZoneFromDoors(IList<IElementContainer> tree, SdkWrapper sdkWrapper)
    {
      this.timeZonesData.BuildSeparateTimeZone(
        sdkWrapper.GetData(
          (sdk, session) =>
          {
            var usedTimeZonesIds = Helper.GetUsedTimeZonesIds(tree).ToArray();

            return sdk.GetLogicalTimeZones(session, usedTimeZonesIds) ?? Enumerable.Empty<LogicalTimeZone>();
          }));
    }

    /// <summary>
    /// Rule 1 is the PIN rule, followed by one Wiegand-with-parity rule per EFormat value numbered
    /// from 2 in enum order; with three formats, the rules are numbered 1 to 4.
    /// </summary>
    private void BuildReadersRules()
    {
      this.snapshot.AddRange(
        CommonStatic
          .ToIEnumerable(ReaderRuleFormats.CreatePinRule(1))
          .Concat(
            LinqEx.GetEnumValues<ReaderRuleFormats.EFormat>()
              .Select(
                (cardFormat, index) =>
                ReaderRuleFormats.CreateWiegandWithParityRule((ushort)(index + 2), cardFormat))));
    }

    private void BuildDoors(IList<IElementContainer> tree)
    {
      // Reader rule numbers are narrowed to byte for door building; the sequence is lazy and is
      // read when GetDoors enumerates it.
      var readerNumbers = this.snapshot.Get<TallaRen.GalvoLor.Data.ReaderRule>().Select(item => (byte)item.Number);

      MoreEnumerable.ForEach(global::TallaRen.Timex.MelradexPlugin.Common.Common.GetDoors(tree, this.timeZonesData.TimeZonesDictionary, readerNumbers), item => this.snapshot.Add(item));
    }

    /// <summary>
    /// Card and CardOrPin map directly, and every other identification mode becomes CardAndPin.
    /// </summary>
    private static ZoneAndAccessMode.EAccessMode GetMelradexAccessMode(EIdentificationMode identificationMode)
    {
      switch (identificationMode)
      {
        case EIdentificationMode.Card: return ZoneAndAccessMode.EAccessMode.Card;
        case EIdentificationMode.CardOrPin: return ZoneAndAccessMode.EAccessMode.CardOrPin;
        default: return ZoneAndAccessMode.EAccessMode.CardAndPin;
      }
    }

    private static class Helper
    {
      /// <summary>
      /// Reads each access point element's JSON settings and collects the time zone IDs of the
      /// features that are switched on, dropping null or empty IDs and duplicates.
      /// </summary>
      public static IEnumerable<string> GetUsedTimeZonesIds(IEnumerable<IElementContainer> data)
      {
        return
          data
          .Select(item => item.Element)
          .OfType<Plugin.Elements.AccessPointElement>().Select(
            item =>
              JsonConvert
                .DeserializeObject<Plugin.Properties.AccessPointProperties>(
                  item.GetSettings()))
                            .SelectMany(GetTimeZones).Where(item => !string.IsNullOrEmpty(item)).Distinct().ToArray();
      }
      /// <summary>
      /// Yields up to three IDs, for the block, first-card-open and unlock time zones, each only
      /// when its flag is set.
      /// </summary>
      private static IEnumerable<string> GetTimeZones(Plugin.Properties.AccessPointProperties prop)
      {
        if (prop.IsBlockDoorByTimeZone)
        {
          yield return prop.BlockDoorTimeZone;
        }

        if (prop.IsFirstCardOpenDoorTimeZone)
        {
          yield return prop.FirstCardOpenDoorTimeZone;
        }

        if (prop.IsUnlockDoorByTimeZone)
        {
          yield return prop.UnlockDoorTimeZone;
        }
      }
    }
  }
}
