/*
 * Report plugin contract: setters receive the interval and filter string arrays, and Calculate
 * returns the results as a BindingSource while reporting progress through an int callback, with
 * BeforeCalculate and AfterCalculate named as the steps around it. The plugin also exposes its
 * control, default layouts, tab settings, parameters, localized field names and string settings.
 */
using System;
using System.Windows.Forms;

namespace TallaRen.Timex.SDK.Interfaces
{
    public interface IReportPlugin
    {
        void SetInterval(DateTime beginTime, DateTime endTime);

        void SetFiltredEmployes(string[] employees);
        void SetFilteredSources(string[] sources);
        void SetFilteredOperators(string[] operators);
        void SetFilteredEvents(string[] events);
        void SetSelectedArias(string[] arias);
        void SetSelectedTipiKorrektirovok(string[] tipiKorrektirovok);
        void SetSelectedRule(string rule);

        void BeforeCalculate();

        BindingSource Calculate(Action<int> progressPercentChanged);

        void AfterCalculate();

        Control GetControl();
        ReportLayout[] ExportDefaultLayouts();
        ReportTabsSettings Settings { get; }

        ReportParameter[] GetReportParameters();
        string GetLocalizedFieldName(string fieldName);

        string GetSettings();
        void SetSettings(string settings);
    }
}
