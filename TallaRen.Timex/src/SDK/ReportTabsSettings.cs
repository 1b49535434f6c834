/*
 * Abstract base that a report plugin subclasses to state which filter, designer, properties and
 * plugin-control tabs are visible and which type its report data has; IReportPlugin exposes an
 * instance through Settings.
 */
using System;

namespace TallaRen.Timex.SDK
{
    public abstract class ReportTabsSettings
    {
        /// <summary>
        /// The only flag that is not abstract: it is false unless a subclass overrides it.
        /// </summary>
        public virtual bool FilterTabTipiKorrektirovkiVisibility { get { return false; } }

        public abstract bool FilterTabEventsVisibility { get; }
        public abstract bool FilterTabSourcesVisibility { get; }
        public abstract bool FilterTabOperatorsVisibility { get; }

        public abstract bool TabFilterVisibility { get; }
        public abstract bool FilterTabIntervalVisibility { get; }
        public abstract bool FilterTabIntervalTimeVisible { get; }
        public abstract bool FilterTabAreasVisibility { get; }
        public abstract bool FilterTabEmployeesVisibility { get; }

        public abstract bool TabReportDesignerVisibility { get; }
        public abstract bool TabPropertiesVisibility { get; }
        public abstract bool TabPluginControlVisibility { get; }
        public abstract Type TypeOfReportData { get; }
    }
}
