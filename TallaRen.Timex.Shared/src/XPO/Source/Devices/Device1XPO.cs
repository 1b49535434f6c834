using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.Shared.XPO.Source.Devices
{
    /// <summary>
    /// A device (controller or terminal) served by a device service. Its controller mode and sluice
    /// records are one-to-one links kept on both sides: each setter stores its own field before it
    /// tells the other side, so the two setters meet and stop.
    /// What a ZK terminal needs for the upload of its data: its type, its address, the algorithm
    /// of the prints it reads, the access levels that give it its employees, and the data last
    /// sent to it.
    /// </summary>
    public class Device1XPO : SourceXPO
    {
        private RejimZppXPO rejimZpp;
        private ShluzXPO shluz;
        private ServiceXPO service;
        private DeviceTypeInfo1XPO typeInfo;
        private LatestTransactionXPO latestDataTransaction;
        private string ip;
        private int port;
        private FingerPrintType algoVersion;

        public Device1XPO(Session session) : base(session) { }

        public RejimZppXPO RejimZpp
        {
            get { return rejimZpp; }
            set
            {
                if (rejimZpp == value)
                    return;
                var old = rejimZpp;
                SetPropertyValue(nameof(RejimZpp), ref rejimZpp, value);
                if (IsLoading || IsSaving)
                    return;
                if (old != null && old.Device == this)
                    old.Device = null;
                if (value != null)
                    value.Device = this;
            }
        }

        public ShluzXPO Shluz
        {
            get { return shluz; }
            set
            {
                if (shluz == value)
                    return;
                var old = shluz;
                SetPropertyValue(nameof(Shluz), ref shluz, value);
                if (IsLoading || IsSaving)
                    return;
                if (old != null && old.Device == this)
                    old.Device = null;
                if (value != null)
                    value.Device = this;
            }
        }

        [Association("Service-Devices")]
        public ServiceXPO Service
        {
            get { return service; }
            set { SetPropertyValue(nameof(Service), ref service, value); }
        }

        public DeviceTypeInfo1XPO TypeInfo
        {
            get { return typeInfo; }
            set { SetPropertyValue(nameof(TypeInfo), ref typeInfo, value); }
        }

        /// <summary>
        /// The data of the last upload, from which the next one sends only the changes.
        /// </summary>
        [Aggregated]
        public LatestTransactionXPO LatestDataTransaction
        {
            get { return latestDataTransaction; }
            set { SetPropertyValue(nameof(LatestDataTransaction), ref latestDataTransaction, value); }
        }

        public string IP
        {
            get { return ip; }
            set { SetPropertyValue(nameof(IP), ref ip, value); }
        }

        public int Port
        {
            get { return port; }
            set { SetPropertyValue(nameof(Port), ref port, value); }
        }

        /// <summary>
        /// The employees' prints of this algorithm are the ones sent.
        /// </summary>
        public FingerPrintType AlgoVersion
        {
            get { return algoVersion; }
            set { SetPropertyValue(nameof(AlgoVersion), ref algoVersion, value); }
        }

        /// <summary>
        /// The kinds of operations the device carries out.
        /// </summary>
        [Association("OperationType-Devices")]
        public XPCollection<OperationTypeXPO> SupportedOperations
        {
            get { return GetCollection<OperationTypeXPO>(nameof(SupportedOperations)); }
        }

        [Association("AccessLevels-Devices")]
        public XPCollection<UrovenDostupaXPO> AccessLevels
        {
            get { return GetCollection<UrovenDostupaXPO>(nameof(AccessLevels)); }
        }

        public bool IsSupportOperation(OperationTypeXPO.ETypes type)
        {
            return SupportedOperations.Any(item => item.Type == type);
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            LatestDataTransaction = new LatestTransactionXPO(Session);
        }
    }
}
