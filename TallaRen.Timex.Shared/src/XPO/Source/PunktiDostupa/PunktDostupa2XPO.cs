using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Shared.XPO.Source.PunktiDostupa
{
    /// <summary>
    /// An access point (a door) served by a device.
    /// </summary>
    public sealed class PunktDostupa2XPO : SourceXPO
    {
        private Device1XPO device;

        public PunktDostupa2XPO(Session session) : base(session) { }

        public Device1XPO Device
        {
            get { return device; }
            set { SetPropertyValue(nameof(Device), ref device, value); }
        }
    }
}
