/*
 * Links an employee to a work schedule that takes effect from BeginningDate. Employer is the
 * single side of the "Emp-GrafikiSDatoyNachala" association, so each record appears in that
 * employee's collection; Grafik carries no Association attribute and is a one-way reference.
 */
using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A work schedule of an employee from BeginningDate on.
    /// </summary>
    public sealed class GrafikSDatoyNachalaXPO : XPObject
    {
        private DateTime beginningDate;
        private GrafikRabotiXPO grafik;
        private EmployerXPO employer;

        public GrafikSDatoyNachalaXPO(Session session) : base(session) { }

        public DateTime BeginningDate
        {
            get { return beginningDate; }
            set { SetPropertyValue(nameof(BeginningDate), ref beginningDate, value); }
        }

        public GrafikRabotiXPO Grafik
        {
            get { return grafik; }
            set { SetPropertyValue(nameof(Grafik), ref grafik, value); }
        }

        /// <summary>
        /// XPO matches this side to the employee's collection by this exact name string.
        /// </summary>
        [Association("Emp-GrafikiSDatoyNachala")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
