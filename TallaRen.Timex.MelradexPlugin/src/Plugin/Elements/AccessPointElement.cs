/*
 * Represents a door as a plugin element. It keeps its settings in one AccessPointProperties
 * instance, which is filled from JSON and serialized back to JSON. It sends open, close, block and
 * unblock commands to the GalvoLor SDK using the configured door number. It also builds a Door
 * record for the controller. GetDoor converts time values and resolves time-zone names through a
 * dictionary that the caller supplies. It fills reader-specific fields from the first
 * ReaderElement among the children. Commands and GetDoor read whatever SetSettings last applied;
 * before that call they see the defaults of a new properties object.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class AccessPointElement : IElement, IOpenDoor, ICloseDoor, IUnblockDoor, IBlockDoor
    {
        /// <summary>
        /// The child containers captured at construction; GetDoor searches them for a reader
        /// element.
        /// </summary>
        private readonly List<IElementContainer> children;
        private readonly IGalvoLor galvoLor;
        private readonly AccessPointProperties properties = new AccessPointProperties();

        public AccessPointElement(
            string id,
            string name,
            IGalvoLor sdk,
            IEnumerable<IElementContainer> childElements)
        {
            this.Id = id;
            this.Name = name;
            this.galvoLor = sdk;
            // ToList copies the sequence, so later changes to the source do not show here; a null
            // sequence throws.
            this.children = childElements.ToList();
        }

        /// <summary>
        /// Read straight from the current properties, so it reflects the latest SetSettings call.
        /// </summary>
        internal bool IsDeactivateRelay => this.properties.IsDeactivateRelayByClosedDoorSensor;

        public void BlockDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            // Every door command ignores its container and lifetime arguments, passes the
            // configured door number with 0 as the third argument, and does not check a result.
            this.galvoLor.ActionDoor(this.properties.Number, EDoorCommand.Block, 0);
        }

        public void CloseDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.galvoLor.ActionDoor(this.properties.Number, EDoorCommand.Close, 0);
        }

        public string Id { get; }

        public string Name { get; }

        public EType Type => EType.Door;

        public EStatus Status { get; set; }

        public void SetSettings(
            string settings)
        {
            // PopulateObject merges into the existing object, so keys absent from the JSON keep
            // their earlier values.
            JsonConvert.PopulateObject(settings, this.properties);
        }

        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        public string GetServiceSettings()
        {
            return null;
        }

        public void OpenDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.galvoLor.ActionDoor(this.properties.Number, EDoorCommand.Open, 0);
        }

        public void UnblockDoor(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            this.galvoLor.ActionDoor(this.properties.Number, EDoorCommand.Unblock, 0);
        }

        internal Door GetDoor(IEnumerable<byte> readerRulesNumbers, Dictionary<string, byte> timeZonesDictionary)
        {
            var door = new Door(readerRulesNumbers)
                       {
                           Number = this.properties.Number,
                           LeftOpen = Common.Common.ConvertToMelradexTime(this.properties.AlarmAfterDoorWasOpened),
                           LeftOpenAdditional = Common.Common.ConvertToMelradexTime(
                               this.properties.AlarmAfterDoorWasOpenedAdditional),
                           UnblockInterval = Common.Common.ConvertToMelradexTime(this.properties.UnlockTime),
                           IsBlockByTimeZone = this.properties.IsBlockDoorByTimeZone,
                           IsFirstCardUnblock = this.properties.IsFirstCardOpenDoorTimeZone,
                           IsUnblockByTimeZone = this.properties.IsUnlockDoorByTimeZone
                       };
            // A time zone is looked up only when its flag is set and its name is non-empty;
            // otherwise 0 is stored. For example, a true flag with an empty name still gives 0. A
            // translated key missing from the dictionary makes the indexer throw
            // KeyNotFoundException.
            door.BlockTimeZone = this.properties.IsBlockDoorByTimeZone
                                 && !string.IsNullOrEmpty(this.properties.BlockDoorTimeZone)
                                     ? timeZonesDictionary[
                                       Common.Common.TranslateTimeZoneKey(this.properties.BlockDoorTimeZone)]
                                     : (byte)0;
            door.FirstCardUnblockTimeZone = this.properties.IsFirstCardOpenDoorTimeZone
                                            && !string.IsNullOrEmpty(this.properties.FirstCardOpenDoorTimeZone)
                                                ? timeZonesDictionary[
                                                  Common.Common.TranslateTimeZoneKey(
                                                      this.properties.FirstCardOpenDoorTimeZone)]
                                                : (byte)0;
            door.UnblockTimeZone = this.properties.IsUnlockDoorByTimeZone
                                   && !string.IsNullOrEmpty(this.properties.UnlockDoorTimeZone)
                                       ? timeZonesDictionary[
                                         Common.Common.TranslateTimeZoneKey(this.properties.UnlockDoorTimeZone)]
                                       : (byte)0;

            door.UnblockIntervalAdditional = Common.Common.ConvertToMelradexTime(this.properties.UnlockTimeAdditional);
            // Unset readers and inputs become byte.MaxValue (255) rather than 0.
            door.ReaderNumber = this.properties.Reader1 ?? byte.MaxValue;
            door.Reader2Number = this.properties.Reader2 ?? byte.MaxValue;

            door.DoorSensorInputNumber = this.properties.DoorSensor ?? byte.MaxValue;
            door.ExitInputNumber = this.properties.ExitButton ?? byte.MaxValue;

            // Only the first ReaderElement among the children is used; any others are ignored.
            var readerElement = this.children.Select(item => item.Element).OfType<ReaderElement>().FirstOrDefault();

            if (readerElement == null)
            {
                // Without a reader, TimeoutPin, IsZpp and FirstCardUnblockResetCount stay as the
                // Door constructor left them.
                return door;
            }

            // The converted time is narrowed to a byte; in the default unchecked context a value
            // above 255 wraps, so 300 becomes 44.
            door.TimeoutPin = (byte)Common.Common.ConvertToMelradexTime(readerElement.Properties.TimeoutPin);
            door.IsZpp = readerElement.Properties.ZppMode;
            door.FirstCardUnblockResetCount = readerElement.Properties.FirstCardUnblockResetCount;

            return door;
        }
    }
}
