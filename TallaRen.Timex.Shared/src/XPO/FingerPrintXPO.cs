/*
 * Stores one fingerprint slot of an employee through XPO. Every setter but FingerWablon's goes
 * through SetPropertyValue, so the session tracks the change. The template text sits in a delayed
 * property that is read from the store only when FingerWablon is first asked for.
 */
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// One fingerprint slot of an employee: finger Index (0-9) and algorithm version; IsFingerPrint
    /// tells whether it holds a template.
    /// </summary>
    public sealed class FingerPrintXPO : XPObject
    {
        private int index;
        private FingerPrintType algoVersion;
        private bool isFingerPrint;
        private EmployerXPO employer;
        /// <summary>
        /// The Delayed attribute on FingerWablon names this field, so the template is not loaded
        /// with the row. Its setter writes Value directly rather than through SetPropertyValue.
        /// </summary>
        private readonly XPDelayedProperty fingerWablon = new XPDelayedProperty();

        public FingerPrintXPO(Session session) : base(session) { }

        public int Index
        {
            get { return index; }
            set { SetPropertyValue(nameof(Index), ref index, value); }
        }

        public FingerPrintType AlgoVersion
        {
            get { return algoVersion; }
            set { SetPropertyValue(nameof(AlgoVersion), ref algoVersion, value); }
        }

        public bool IsFingerPrint
        {
            get { return isFingerPrint; }
            set { SetPropertyValue(nameof(IsFingerPrint), ref isFingerPrint, value); }
        }

        /// <summary>
        /// The template (base64), read only when asked for.
        /// </summary>
        [Delayed(nameof(fingerWablon)), Size(SizeAttribute.Unlimited)]
        public string FingerWablon
        {
            // Value is an object, so it is cast back to string; a stored null reads as null.
            get { return (string)fingerWablon.Value; }
            set { fingerWablon.Value = value; }
        }

        /// <summary>
        /// The association name must match the one on the employee's side of the link.
        /// </summary>
        [Association("EmployerXPO-FingerPrint")]
        public EmployerXPO Employer
        {
            get { return employer; }
            set { SetPropertyValue(nameof(Employer), ref employer, value); }
        }
    }
}
