using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Shared.XPO.Source.VhodiVihodi
{
    /// <summary>
    /// An output (relay) of a device; Index is its number on the device, none while it is not wired.
    /// </summary>
    public sealed class VihodXPO : SourceXPO
    {
        private Device1XPO device;
        private int? index;

        public VihodXPO(Session session) : base(session) { }

        public Device1XPO Device
        {
            get { return device; }
            set { SetPropertyValue(nameof(Device), ref device, value); }
        }

        public int? Index
        {
            get { return index; }
            set { SetPropertyValue(nameof(Index), ref index, value); }
        }
    }
}
