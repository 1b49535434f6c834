using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Devices
{
    /// <summary>
    /// What a ZK terminal needs for the upload of its data: its type, its address, the algorithm
    /// of the prints it reads, the access levels that give it its employees, and the data last
    /// sent to it.
    /// </summary>
    public partial class Device1XPO
    {
        private DeviceTypeInfo1XPO typeInfo;
        private LatestTransactionXPO latestDataTransaction;
        private string ip;
        private int port;
        private FingerPrintType algoVersion;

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

        [Association("AccessLevels-Devices")]
        public XPCollection<UrovenDostupaXPO> AccessLevels
        {
            get { return GetCollection<UrovenDostupaXPO>(nameof(AccessLevels)); }
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            LatestDataTransaction = new LatestTransactionXPO(Session);
        }
    }
}
