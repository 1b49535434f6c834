using System;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO
{
    /// <summary>
    /// A world time zone that devices and plugins report their local times in. The zone is kept
    /// in TimeZoneInfo's serialized form, so it reads the same on every machine.
    /// </summary>
    public sealed class TimeZoneXPO : XPObject
    {
        private string serializedTimeZone;

        public TimeZoneXPO(Session session) : base(session) { }

        [Size(SizeAttribute.Unlimited)]
        public string SerializedTimeZone
        {
            get { return serializedTimeZone; }
            set { SetPropertyValue(nameof(SerializedTimeZone), ref serializedTimeZone, value); }
        }

        [NonPersistent]
        public TimeZoneInfo TimeZoneInfo
        {
            get { return serializedTimeZone == null ? null : TimeZoneInfo.FromSerializedString(serializedTimeZone); }
            set { SerializedTimeZone = value?.ToSerializedString(); }
        }
    }
}
