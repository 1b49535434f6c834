using System;
using System.Linq;
using DevExpress.Xpo;

namespace TallaRen.Timex.Shared.XPO.Source.Devices
{
    /// <summary>
    /// A type of device. Its name is the model; eNames holds the models that the code treats
    /// apart from the others.
    /// </summary>
    public sealed class DeviceTypeInfo1XPO : XPObject
    {
        public enum eNames
        {
            Inbio,
            nBio,
            Iface,
            // The patch deletes its type and devices.
            [Obsolete]
            GetInUSBDevice
        }

        private string name;

        public DeviceTypeInfo1XPO(Session session) : base(session) { }

        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        /// <summary>
        /// The model of a type name; null for a model that is not treated apart.
        /// </summary>
        public static eNames? GetEnumName(string name)
        {
            return Enum.IsDefined(typeof(eNames), name ?? string.Empty) ? (eNames)Enum.Parse(typeof(eNames), name) : (eNames?)null;
        }

        public bool Is(params eNames[] names)
        {
            var own = GetEnumName(Name);
            return own.HasValue && names.Contains(own.Value);
        }
    }
}
