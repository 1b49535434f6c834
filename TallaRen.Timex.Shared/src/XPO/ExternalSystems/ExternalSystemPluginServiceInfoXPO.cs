/*
 * Stores per-plugin service state. Of its three properties only LastEventTime is still in use;
 * Initialized and InitializationSettings are marked obsolete. New records start LastEventTime at
 * SharedStatic.MinUnixDateTime instead of DateTime's default value.
 */
using System;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses.Attributes;
using TallaRen.Timex.Shared.Convertors;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.ExternalSystems
{
    [CheckForSave]
    public sealed class ExternalSystemPluginServiceInfoXPO : TimexXPObject
    {
        private string initializationSettings;
        private bool initialized;
        private DateTime lastEventTime;

        public ExternalSystemPluginServiceInfoXPO(Session session)
            : base(session)
        {
        }

        [Obsolete]
        public bool Initialized
        {
            get => initialized;
            set => SetPropertyValue(@"Initialized", ref initialized, value);
        }

        [Obsolete]
        public string InitializationSettings
        {
            get => initializationSettings;
            set => SetPropertyValue(@"InitializationSettings", ref initializationSettings, value);
        }

        public DateTime LastEventTime
        {
            get => lastEventTime;
            set => SetPropertyValue(nameof(LastEventTime), ref lastEventTime, value);
        }

        public override void AfterConstruction()
        {
            // Assigned before base.AfterConstruction runs, unlike the other classes here, which
            // call the base first.
            LastEventTime = SharedStatic.MinUnixDateTime;
            base.AfterConstruction();
        }
    }
}
