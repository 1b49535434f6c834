/*
 * Persistent ZPP mode record with a name, a mode value and a link to a Device1XPO terminal. The
 * Device setter keeps the terminal's RejimZpp reference pointing back at this record.
 */
using TallaRen.Timex.Shared.CommonClasses.Attributes.Notification;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    public sealed class RejimZppXPO : XPObject
    {
        private Device1XPO device;
        private string name;
        private ERejimZPPMode rejimZPPMode;

        public RejimZppXPO(Session session) : base(session)
        {
        }

        [DXDisplayName(typeof(RejimZppXPO), "Timex", "Terminal")]
        public Device1XPO Device
        {
            get { return device; }
            set
            {
                if (value == device)
                {
                    return;
                }

                // Back-references are adjusted only outside loading and saving. Moving mode A from
                // D1 to D2 first sets D1.RejimZpp to null, then sets D2.RejimZpp to A, and only
                // then stores D2 in A.Device.
                if (!IsLoading && !IsSaving)
                {
                    if (device != null)
                    {
                        device.RejimZpp = null;
                    }

                    if (value != null)
                    {
                        value.RejimZpp = this;
                    }
                }

                SetPropertyValue("Device", ref device, value);
            }
        }

        [DXDisplayName(typeof(RejimZppXPO), "Timex", "Nazvanie")]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        [DXDisplayName(typeof(RejimZppXPO), "Timex", "Rejim")]
        public ERejimZPPMode RejimZPPMode
        {
            get { return rejimZPPMode; }
            set { SetPropertyValue("RejimZPPMode", ref rejimZPPMode, value); }
        }

        public override string ToString()
        {
            // A null name displays as an empty string.
            return Name ?? string.Empty;
        }
    }
}
