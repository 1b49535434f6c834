using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// Where, when and how the employees of the level pass: its devices, its time zone and the way
    /// they identify themselves there.
    /// </summary>
    public sealed partial class UrovenDostupaXPO
    {
        private LogicalTimeZoneXPO timeZone;
        private EIdentificationMode identificationMode;

        [Association("AccessLevels-Devices")]
        public XPCollection<Device1XPO> Devices
        {
            get { return GetCollection<Device1XPO>(nameof(Devices)); }
        }

        public LogicalTimeZoneXPO TimeZone
        {
            get { return timeZone; }
            set { SetPropertyValue(nameof(TimeZone), ref timeZone, value); }
        }

        /// <summary>
        /// None leaves it to the device.
        /// </summary>
        public EIdentificationMode IdentificationMode
        {
            get { return identificationMode; }
            set { SetPropertyValue(nameof(IdentificationMode), ref identificationMode, value); }
        }
    }
}
