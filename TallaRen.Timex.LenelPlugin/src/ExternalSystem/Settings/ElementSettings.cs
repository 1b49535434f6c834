/*
 * Holds plugin settings that notify listeners of changes and can be reloaded in place from JSON
 * text. Each property setter stores a new value and raises PropertyChanged with the property's
 * name, but skips the event when the value is unchanged. Set resets an existing instance in two
 * steps. It first empties the two collection fields and fills every member from the serialized
 * form of a fresh instance. It then overlays the supplied JSON, so members the JSON leaves out end
 * at their defaults instead of keeping earlier values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using TallaRen.Timex.Shared.Properties;
using Newtonsoft.Json;


namespace TallaRen.Timex.LenelPlugin.ExternalSystem.Settings
{
    [JsonObject]
    public sealed class ElementSettings : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// These are public fields, not properties: Json.NET fills them like the properties, but
        /// changing them raises no PropertyChanged event.
        /// </summary>
        public List<string> EmpTableFields = new List<string>();
        public Dictionary<string, List<string>> RelatedTables = new Dictionary<string, List<string>>();

        private string companyFieldName;
        private string companyRemoteFieldName;
        private int defaultSchedulerOid;
        private int defaultWorkingAreaOid;
        private string dismissedDepartment;
        private int eventsPackCount;
        private ElementSettings.EHierarchicalSort hierarchy;
        private bool isRealtimeImportEvents;

        #endregion

        #region Properties

        /// <summary>
        /// Every setter below follows this shape: an equal value returns early, so PropertyChanged
        /// fires only on a real change, and OnPropertyChanged receives the property name through
        /// CallerMemberName.
        /// </summary>
        public ElementSettings.EHierarchicalSort Hierarchy
        {
            get { return hierarchy; }

            set {
                if (value == hierarchy)
                {
                    return;
                }

                hierarchy = value;
                OnPropertyChanged();
            }
        }

        public string DismissedDepartment
        {
            get { return dismissedDepartment; }

            set {
                // String == compares content, so assigning an equal string built elsewhere raises
                // no event; null replacing null is also treated as equal.
                if (dismissedDepartment == value)
                {
                    return;
                }

                dismissedDepartment = value;
                OnPropertyChanged();
            }
        }

        public int DefaultWorkingAreaOid
        {
            get { return defaultWorkingAreaOid; }

            set {
                if (defaultWorkingAreaOid == value)
                {
                    return;
                }

                defaultWorkingAreaOid = value;
                OnPropertyChanged();
            }
        }

        public int DefaultSchedulerOid
        {
            get { return defaultSchedulerOid; }

            set {
                if (defaultSchedulerOid == value)
                {
                    return;
                }

                defaultSchedulerOid = value;
                OnPropertyChanged();
            }
        }

        public string CompanyFieldName
        {
            get { return companyFieldName; }

            set {
                if (companyFieldName == value)
                {
                    return;
                }

                companyFieldName = value;
                OnPropertyChanged();
            }
        }

        public string CompanyRemoteFieldName
        {
            get { return companyRemoteFieldName; }

            set {
                if (companyRemoteFieldName == value)
                {
                    return;
                }

                companyRemoteFieldName = value;
                OnPropertyChanged();
            }
        }

        public int EventsPackCount
        {
            get { return eventsPackCount; }

            set {
                if (eventsPackCount == value)
                {
                    return;
                }

                eventsPackCount = value;
                OnPropertyChanged();
            }
        }

        public bool IsRealtimeImportEvents
        {
            get { return isRealtimeImportEvents; }

            set {
                if (isRealtimeImportEvents == value)
                {
                    return;
                }

                isRealtimeImportEvents = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Both population passes go through the public setters, so listeners can see two events
        /// for one member. For example, Hierarchy at DivisionToDepartment is first reset to
        /// DepartmentToDivision by the defaults and then set back by settings.
        /// </summary>
        public static void Set(ElementSettings elementSettings, string settings)
        {
            // PopulateObject adds deserialized items to existing collections rather than replacing
            // them, and the defaults hold empty collections, so without these clears, entries from
            // an earlier load would stay beside the new ones.
            elementSettings?.EmpTableFields?.Clear();
            elementSettings?.RelatedTables?.Clear();
            // Applying defaults first resets any member missing from settings: EventsPackCount 50,
            // with no EventsPackCount key in settings, ends as 0.
            JsonConvert.PopulateObject(DefaultSettings, elementSettings);
            JsonConvert.PopulateObject(settings, elementSettings);
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Runs synchronously on the caller's thread; with no subscribers nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Type parameters

        /// <summary>
        /// DepartmentToDivision has value 0, so it is the default for Hierarchy.
        /// </summary>
        public enum EHierarchicalSort { DepartmentToDivision, DivisionToDepartment }

        #endregion

        /// <summary>
        /// Serialized once, when the type is first initialized, from a new instance: an empty list
        /// and dictionary, null strings, zeros, false and DepartmentToDivision.
        /// </summary>
        private static readonly string DefaultSettings = JsonConvert.SerializeObject(new ElementSettings());
    }
}
