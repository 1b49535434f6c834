/*
 * Represents one controller input (alarm input, exit button or door sensor) and keeps its
 * configuration in InputProperties, which is filled from JSON. The host supplies settings through
 * SetSettings. Activate and Deactivate then demask or mask that input number on the IGalvoLor
 * device, and GetInput turns the same settings into an Input record. The element kind is fixed at
 * construction and selects the Input.EType that GetInput writes.
 */
using System;
using TallaRen.GalvoLor;
using TallaRen.GalvoLor.Data;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;
using EInputMode = TallaRen.GalvoLor.Data.EInputMode;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Elements
{
    internal sealed class InputElement : IElement,
                                                      IActivate,
                                                      IDeactivate
    {
        private readonly IGalvoLor sdk;
        /// <summary>
        /// SetSettings merges JSON into this one instance instead of replacing it, so keys missing
        /// from the string keep their earlier values. Activate, Deactivate, GetSettings and
        /// GetInput all read it.
        /// </summary>
        private readonly InputProperties properties = new InputProperties();

        public InputElement(string id, string name, EType type, IGalvoLor galvoLor)
        {
            // Only these three kinds are accepted and any other EType throws. Because Type has no
            // setter, this also means GetInputType always finds a match.
            switch (type)
            {
                case EType.Input:
                case EType.ExitButton:
                case EType.DoorSensor:
                    break;
                default:
                    throw new ArgumentException();
            }

            Id = id;
            Name = name;
            Type = type;
            sdk = galvoLor;
        }

        #region IActivate Members

        public void Activate(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            // The input number is read from the current settings at call time, so SetSettings must
            // run first for the intended input to be demasked. Deactivate masks the same number.
            sdk.ChangeInputState(properties.Number, EInputMode.Demask);
        }

        #endregion

        #region IDeactivate Members

        public void Deactivate(IElementContainer elementContainer, ILifetimeInfo lifetimeInfo)
        {
            sdk.ChangeInputState(properties.Number, EInputMode.Mask);
        }

        #endregion

        #region IElement Members

        public String Id { get; }
        public String Name { get; }

        public EType Type { get; }

        public EStatus Status { get; set; }

        public void SetSettings(String settings)
        {
            JsonConvert.PopulateObject(settings, properties);
        }

        public String GetSettings()
        {
            return JsonConvert.SerializeObject(properties);
        }

        public String GetServiceSettings()
        {
            return null;
        }

        #endregion

        #region protected or private members

        private static Input.EType GetInputType( EType type )
        {
            switch ( type )
            {
                case EType.Input:
                    return Input.EType.Alarm;
                case EType.ExitButton:
                    return Input.EType.ExitQuery;
                case EType.DoorSensor:
                    return Input.EType.DoorSensor;
                default:
                    throw new ArgumentOutOfRangeException( nameof( type ), type, null );
            }
        }

        public Input GetInput( AccessPointElement accessPoint = null )
        {
            // Debounce is divided by 11 and cast to byte, so any remainder is dropped: a setting
            // of 115 becomes 10. IsStopRelay is true only when an access point is passed and its
            // IsDeactivateRelay is true. A null access point gives false.
            return new Input
            {
                Number = properties.Number,
                Type = GetInputType(Type),
                PolarityType = properties.ContactType,
                IsControl = properties.IsControl,
                Debounce = (byte)( properties.Debounce / 11 ),
                EventMaxLevel = properties.EventMaxLevel,
                EventMinLevel = properties.EventMinLevel,
                NormalMaxLevel = properties.NormalMaxLevel,
                NormalMinLevel = properties.NormalMinLevel,
                UncontrolLevel = properties.UncontrolLevel,
                IsStopRelay = accessPoint?.IsDeactivateRelay == true
            };
        }

        #endregion
    }
}
