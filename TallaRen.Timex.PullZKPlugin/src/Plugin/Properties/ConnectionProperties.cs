/*
 * Holds the connection settings for one device: network address and port, serial port, device
 * address, password, baud rate and connection type. It raises PropertyChanged only when a setter
 * really changes a value. Each setter compares the new value with the stored one and returns early
 * when they match, so listeners get no event when the same value is assigned again. Equality and
 * the hash code both use all seven backing fields, so two instances with the same settings compare
 * equal and hash alike.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TallaRen.Timex.PullZKPlugin.Annotations;
using TallaRen.Timex.PullZKPlugin.CommonClasses;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.XPO;

namespace TallaRen.Timex.PullZKPlugin.Plugin.Properties
{
    public class ConnectionProperties : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts null, and both Equals and GetHashCode handle a null password.
        /// </summary>
        private string connectionPassword;
        /// <summary>
        /// This field and rate start at their enum's default value until a setter assigns them.
        /// </summary>
        private DeviceConnectionType connectionType;
        private BaudRate rate;
        /// <summary>
        /// These defaults let a new instance carry usable numbers and an address before anyone
        /// edits them.
        /// </summary>
        private int comPort = 1;
        private int deviceId = 1;
        private string ip = "192.168.1.201";
        private int port = 4370;

        [IDeviceInfoProperty(nameof(DeviceInfo.TsEthernetIpAddress))]
        [DXDisplayName(typeof(ConnectionProperties), "IP")]
        public string Ip
        {
            get { return ip; }
            set
            {
                // String == compares by value, so assigning an equal string raises no event.
                if (value == ip)
                {
                    return;
                }
                ip = value;
                // CallerMemberName fills in "Ip" as the property name, so the setter needs no
                // string literal.
                OnPropertyChanged();
            }
        }

        [DXDisplayName(typeof(ConnectionProperties), nameof(ComPort))]
        public int ComPort
        {
            get { return comPort; }
            set
            {
                if (value == comPort)
                {
                    return;
                }
                comPort = value;
                OnPropertyChanged();
            }
        }

        [DXDisplayName(typeof(ConnectionProperties), nameof(Port))]
        public int Port
        {
            get { return port; }
            set
            {
                if (value == port)
                {
                    return;
                }
                port = value;
                OnPropertyChanged();
            }
        }

        [IDeviceInfoProperty(nameof(DeviceInfo.TsRs232Rs485DeviceAddress))]
        [DXDisplayName(typeof(ConnectionProperties), "DevID")]
        public int DeviceId
        {
            get { return deviceId; }
            set
            {
                if (value == deviceId)
                {
                    return;
                }
                deviceId = value;
                OnPropertyChanged();
            }
        }

        [DXDisplayName(typeof(ConnectionProperties), "KluchSvyazi")]
        public string ConnectionPassword
        {
            get { return connectionPassword; }
            set
            {
                if (value == connectionPassword)
                {
                    return;
                }
                connectionPassword = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The display-name key is "BaudRate", the name of the type, while the property itself is
        /// called Rate.
        /// </summary>
        [DXDisplayName(typeof(ConnectionProperties), nameof(BaudRate))]
        public BaudRate Rate
        {
            get { return rate; }
            set
            {
                if (value == rate)
                {
                    return;
                }
                rate = value;
                OnPropertyChanged();
            }
        }

        [DXDisplayName(typeof(ConnectionProperties), nameof(ConnectionType))]
        public DeviceConnectionType ConnectionType
        {
            get { return connectionType; }
            set
            {
                if (value == connectionType)
                {
                    return;
                }
                connectionType = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers must pass a non-null instance of the same type, which the public Equals checks
        /// first.
        /// </summary>
        private bool Equals(ConnectionProperties other)
        {
            return comPort == other.comPort && string.Equals(connectionPassword, other.connectionPassword) && connectionType == other.connectionType && deviceId == other.deviceId && string.Equals(ip, other.ip) && port == other.port && rate == other.rate;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact GetType match means an instance of a derived class never equals a base
            // instance, even when every field matches.
            return obj.GetType() == GetType() && Equals((ConnectionProperties)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing in
            // a checked build. With the defaults (comPort 1, null password, enum 0, deviceId 1),
            // the steps give 1, then 397, then 157609, then 62570772.
            unchecked
            {
                // The hash comes from mutable fields, so an instance used as a key in a hash-based
                // collection must not change while it is stored there.
                var hashCode = comPort;
                hashCode = (hashCode * 397) ^ (connectionPassword != null ? connectionPassword.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)connectionType;
                hashCode = (hashCode * 397) ^ deviceId;
                hashCode = (hashCode * 397) ^ (ip != null ? ip.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ port;
                hashCode = (hashCode * 397) ^ (int)rate;
                return hashCode;
            }
        }

        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
