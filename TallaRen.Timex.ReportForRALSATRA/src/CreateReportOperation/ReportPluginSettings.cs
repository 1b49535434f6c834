/*
 * Holds the report's settings (file name, plugin info and two integer selections) as a
 * JSON-serializable object. Each setter stores a new value and raises PropertyChanged only when it
 * differs from the current one, so bound listeners hear about real changes only.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace TallaRen.Timex.ReportForRALSATRA.CreateReportOperation
{
    [JsonObject]
    public sealed class ReportPluginSettings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts as "Report" until the setter assigns another name.
        /// </summary>
        private string fileName = "Report";

        public string FileName
        {
            get => fileName;
            set
            {
                // String == compares ordinally and case-sensitively, so "report" replacing
                // "Report" still counts as a change and notifies.
                if (value == FileName)
                {
                    return;
                }

                fileName = value;
                OnPropertyChanged();
            }
        }

        private ReportPluginInfo pluginInfo;

        public ReportPluginInfo PluginInfo
        {
            get => pluginInfo;
            set
            {
                // object.Equals returns true for two nulls or the same reference, false if only
                // one is null, and otherwise defers to the value's Equals.
                if (object.Equals(value, PluginInfo))
                {
                    return;
                }

                pluginInfo = value;
                OnPropertyChanged();
            }
        }

        private int timexOperator;

        public int Operator
        {
            get => timexOperator;
            set
            {
                if (value == timexOperator)
                {
                    return;
                }

                timexOperator = value;
                OnPropertyChanged();
            }
        }

        private int template;

        public int Template
        {
            get => template;
            set
            {
                if (value == template)
                {
                    return;
                }

                template = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name, e.g. "Template" when called from
        /// the Template setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
