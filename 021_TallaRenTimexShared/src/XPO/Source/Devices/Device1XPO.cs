using System.Linq;
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.Shared.XPO.Source.Devices
{
    /// <summary>
    /// A device (controller or terminal) served by a device service. Its controller mode and sluice
    /// records are one-to-one links kept on both sides: each setter stores its own field before it
    /// tells the other side, so the two setters meet and stop.
    /// </summary>
    public partial class Device1XPO : SourceXPO
    {
        private RejimZppXPO rejimZpp;
        private ShluzXPO shluz;
        private ServiceXPO service;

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

        /// <summary>
        /// The kinds of operations the device carries out.
        /// </summary>
        [Association("OperationType-Devices")]
        public XPCollection<OperationTypeXPO> SupportedOperations
        {
            get { return GetCollection<OperationTypeXPO>(nameof(SupportedOperations)); }
        }

        public bool IsSupportOperation(OperationTypeXPO.ETypes type)
        {
            return SupportedOperations.Any(item => item.Type == type);
        }
    }
}
