using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Gurock.SmartInspect;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.MelradexPlugin.Plugin.Elements;

namespace TallaRen.Timex.MelradexPlugin.Common
{
    /// <summary>
    /// Conversions between the host's settings and the controller's records.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// The controller counts time in steps of Door.FactorTimeMilliseconds (0.1 s).
        /// </summary>
        private const int MelradexTimeStepsInSecond = 1000 / Door.FactorTimeMilliseconds;

        /// <summary>
        /// Sessions taken away by DisableLogging until SetLogging gives them back.
        /// </summary>
        private static readonly ConditionalWeakTable<IGalvoLor, Session> DisabledLogSessions = new ConditionalWeakTable<IGalvoLor, Session>();

        /// <summary>
        /// The key of a logical time zone in the controller's time zone dictionary: its Oid, decoded, so
        /// every spelling of one Oid gives one key.
        /// </summary>
        public static string TranslateTimeZoneKey(string timeZoneOid)
        {
            return timeZoneOid.Decode().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Seconds as the controller's time steps, e.g. 5 s gives 50.
        /// </summary>
        public static int ConvertToMelradexTime(int seconds)
        {
            return seconds * MelradexTimeStepsInSecond;
        }

        /// <summary>
        /// The controller's inputs of the elements in the tree; an input of an access point takes the
        /// access point's relay setting.
        /// </summary>
        public static IEnumerable<Input> GetInputs(IEnumerable<IElementContainer> tree)
        {
            var containers = tree.ToList();
            return containers.Where(item => item.Element is InputElement).Select(item => ((InputElement)item.Element).GetInput(
                containers.FirstOrDefault(parent => parent.Children.Contains(item))?.Element as AccessPointElement)).ToList();
        }

        /// <summary>
        /// The controller's doors of the access points in the tree.
        /// </summary>
        public static IEnumerable<Door> GetDoors(IEnumerable<IElementContainer> tree, Dictionary<string, byte> timeZonesDictionary, IEnumerable<byte> readerRulesNumbers)
        {
            var rules = readerRulesNumbers.ToList();
            return tree.Select(item => item.Element).OfType<AccessPointElement>().Select(item => item.GetDoor(rules, timeZonesDictionary)).ToList();
        }

        /// <summary>
        /// The kind of number an element takes on the controller: access points and outputs take relay
        /// numbers, inputs, exit buttons and door sensors input numbers, readers reader numbers; any
        /// other type keeps its own.
        /// </summary>
        public static EType TranslateToMelradexType(this EType type)
        {
            switch (type)
            {
                case EType.AccessPoint:
                case EType.Output:
                    return EType.MelradexOutput;
                case EType.Input:
                case EType.ExitButton:
                case EType.DoorSensor:
                    return EType.MelradexInput;
                case EType.Reader:
                    return EType.MelradexReader;
                default:
                    return type;
            }
        }

        /// <summary>
        /// Changes a part of the node's settings: the settings are read as T, changed, and what changed
        /// is written back; the rest of the settings stays as it was.
        /// </summary>
        public static void DoWithFieldInSettings<T>(this ConfigurationContainer container, Action<T> action)
        {
            var settings = string.IsNullOrEmpty(container.Settings) ? new JObject() : JObject.Parse(container.Settings);
            var field = settings.ToObject<T>();
            var before = JObject.FromObject(field);
            action(field);
            var after = JObject.FromObject(field);
            if (JToken.DeepEquals(before, after))
            {
                return;
            }

            settings.Merge(after);
            container.Settings = settings.ToString(Formatting.None);
        }

        /// <summary>
        /// Stops the SDK's logging (for frequent polls) until SetLogging.
        /// </summary>
        public static void DisableLogging(this IGalvoLor galvoLor)
        {
            var session = galvoLor.LogSession;
            if (session == null)
            {
                return;
            }

            DisabledLogSessions.Remove(galvoLor);
            DisabledLogSessions.Add(galvoLor, session);
            galvoLor.LogSession = null;
        }

        /// <summary>
        /// Gives the SDK back the log session that DisableLogging took.
        /// </summary>
        public static void SetLogging(this IGalvoLor galvoLor)
        {
            if (DisabledLogSessions.TryGetValue(galvoLor, out var session))
            {
                DisabledLogSessions.Remove(galvoLor);
                galvoLor.LogSession = session;
            }
        }
    }
}
