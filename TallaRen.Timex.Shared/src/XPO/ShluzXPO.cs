/*
 * Persistent XPO record holding a name, a mode and a one-to-one link to a Device1XPO. The Device
 * setter keeps both sides of that link pointing at each other, except while XPO is loading or
 * saving the object, and ToString shows the name.
 */
#region

using System;
using TallaRen.Timex.Shared.Audit;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO.Source.Devices;
using DevExpress.Xpo;

#endregion

namespace TallaRen.Timex.Shared.XPO
{
    [DXDisplayName(typeof(ShluzXPO), "Timex", "Shluz")]
    [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
    [Log(true)]
    public sealed class ShluzXPO : XPObject
    {
        private Device1XPO device;

        private string name;

        private EShluzMode shluzMode;

        public ShluzXPO(Session session) : base(session) { }

        [DXDisplayName(typeof(ShluzXPO), "Timex", "Terminal")]
        public Device1XPO Device
        {
            get { return device; }
            set
            {
                // Returning early when the device is unchanged skips the back-reference updates
                // and the change notification.
                if (value == device)
                    return;

                //bidirectional one-to-one Device1-Shluz;
                if (!IsLoading && !IsSaving)
                {
                    // The old device is detached first and the new one pointed back here. For
                    // example, moving from device A to B sets A.Shluz to null and B.Shluz to this.
                    if (device != null)
                        device.Shluz = null;
                    if (value != null)
                        value.Shluz = this;
                }

                SetPropertyValue(nameof(Device), ref device, value);
            }
        }

        [DXDisplayName(typeof(ShluzXPO), "Timex", "Nazvanie")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        [DXDisplayName(typeof(ShluzXPO), "Timex", "Rejim")]
        [Audit(AuditAttribute.EChangedValuesBehavior.Display)]
        public EShluzMode ShluzMode
        {
            get { return shluzMode; }
            set { SetPropertyValue(nameof(ShluzMode), ref shluzMode, value); }
        }

        public override string ToString()
        {
            // Gives an empty string rather than null when no name is set.
            return Name ?? String.Empty;
        }
    }
}
