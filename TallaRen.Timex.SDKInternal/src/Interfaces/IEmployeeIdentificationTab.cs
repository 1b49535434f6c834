using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.SDKInternal.Interfaces
{
    /// <summary>
    /// Interface for client engines' tab at employee identification page. 
    /// </summary>
    public interface IEmployeeIdentificationTab
    {
        /// <summary>
        /// Index and TabName describe where the tab appears and what caption it shows on the
        /// employee identification page.
        /// </summary>
        int Index { get; }
        string TabName { get; }
        void OnVisibleChanged(bool isVisible);
        void Initialize(IInfoForModule info);
        /// <summary>
        /// Gives the tab the employee currently being edited; called separately from Initialize,
        /// which receives the module info.
        /// </summary>
        void SetCurrentEmployee(EmployerXPO employee);
    }
}
