/*
 * Persists system-wide settings as one XPO record: how many days of operations are visible, the
 * card code format, the span in hours after which employee status resets, the server and license
 * server computer names, and a server service address and port. Each stored property writes
 * through SetPropertyValue, so the session sees the change. The three properties marked with Audit
 * show their changed values. The four connection-string properties are not stored: each read
 * passes the current address and port fields and a fixed path suffix to
 * SharedStatic.WcfConnectionString, so they reflect unsaved edits too.
 */
using DevExpress.Xpo;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.Shared.Audit;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// General system settings; server endpoint strings are derived from the stored address and
    /// port.
    /// </summary>
    [DXDisplayName(typeof (GeneralSettingsXPO), "Timex", "GeneralSettings")]
    public sealed class GeneralSettingsXPO : XPObject
    {
        private ECodeFormat codeFormat;
        private int empResetStatusSpanOfHours;
        private string licenseServerComputerName;
        /// <summary>
        /// Backs OperationsVisibleSpanOfDays, so the value is a count of days even though the field
        /// name has no unit.
        /// </summary>
        private int operationsVisibleSpan;
        private string serverComputerName;
        private string serverServiceAddress;
        private int serverServicePort;

        public GeneralSettingsXPO(Session session) : base(session)
        {
        }

        [DXDisplayName(typeof (GeneralSettingsXPO), "Timex", "OperationsVisibleSpanOfDays")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public int OperationsVisibleSpanOfDays
        {
            get { return operationsVisibleSpan; }
            // The name given to SetPropertyValue must match the property for change notification;
            // nameof keeps it in step on rename, while the literals below do not.
            set { SetPropertyValue(nameof(OperationsVisibleSpanOfDays), ref operationsVisibleSpan, value); }
        }

        [DXDisplayName(typeof(GeneralSettingsXPO), "Timex", "CardCodeFormat")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public ECodeFormat CodeFormat
        {
            get { return codeFormat; }
            // This string must be renamed together with the property.
            set { SetPropertyValue("CodeFormat", ref codeFormat, value); }
        }

        [DXDisplayName(typeof(GeneralSettingsXPO), "Timex", "ResetEmpStatusSpanOfHours")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public int EmpResetStatusSpanOfHours
        {
            get { return empResetStatusSpanOfHours; }
            set { SetPropertyValue("EmpResetStatusSpanOfHours", ref empResetStatusSpanOfHours, value); }
        }

        /// <summary>
        /// Unlike the three properties above, this one and the rest carry no Audit attribute.
        /// </summary>
        public int ServerServicePort
        {
            get
            {
                return serverServicePort;
            }
            set
            {
                SetPropertyValue("ServerServicePort", ref serverServicePort, value);
            }
        }

        public string ServerServiceAddress
        {
            get
            {
                return serverServiceAddress;
            }
            set
            {
                SetPropertyValue("ServerServiceAddress", ref serverServiceAddress, value);
            }
        }

        /// <summary>
        /// Built from the address and port fields each time, so it follows the current settings
        /// without being stored.
        /// </summary>
        [NonPersistent]
        public string ServerServiceConnectionString
        {
            get
            {
                // The four derived strings differ only in the path suffix; an address or port
                // change affects all of them at once.
                return SharedStatic.WcfConnectionString(serverServiceAddress, serverServicePort, "Timex/TimexServerService/");
            }
        }

        [NonPersistent]
        public string ProxyServiceConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(serverServiceAddress, serverServicePort, "Timex/Proxy/");
            }
        }

        [NonPersistent]
        public string ProxyProbeServiceConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(serverServiceAddress, serverServicePort, "Timex/ProxyProbe/");
            }
        }

        [NonPersistent]
        public string ServerExecutePluginActionConnectionString
        {
            get
            {
                return SharedStatic.WcfConnectionString(serverServiceAddress, serverServicePort, "Timex/ServerServiceExecutePluginActionService/");
            }
        }

        public string ServerComputerName
        {
            get
            {
                return serverComputerName;
            }
            set
            {
                SetPropertyValue("ServerComputerName", ref serverComputerName, value);
            }
        }

        public string LicenseServerComputerName
        {
            get
            {
                return licenseServerComputerName;
            }
            set
            {
                SetPropertyValue("LicenseServerComputerName", ref licenseServerComputerName, value);
            }
        }

        /// <summary>
        /// Card code format: either a single code, or an object code together with a card code.
        /// </summary>
        public enum ECodeFormat
        {
            /// <summary>
            /// Reordering these members changes their numeric values, so records already stored
            /// under the old order would read as a different format.
            /// </summary>
            Single,
            ObjectAndCard
        }
    }
}
