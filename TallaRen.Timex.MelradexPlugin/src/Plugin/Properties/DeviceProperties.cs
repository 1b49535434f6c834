/*
 * Holds the controller's network, server, password, monitoring and status settings as bindable
 * properties. Every setter goes through Set, which stores the value and raises PropertyChanged
 * with the property's name only when the value really differs. Listeners therefore hear only of
 * actual changes, and serializing or populating the object from JSON runs through the same
 * setters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.Properties
{
    /// <summary>
    /// Settings of the controller: its network and server addresses, the connection password, event
    /// monitoring and its number as the controller's descriptor holds them; MAC address and firmware
    /// version are read from the controller.
    /// </summary>
    [JsonObject]
    internal sealed class DeviceProperties : INotifyPropertyChanged
    {
        private string ip;
        private string netmask;
        private string gateway;
        /// <summary>
        /// A ushort, so ports range from 0 to 65535.
        /// </summary>
        private ushort port;
        /// <summary>
        /// Kept as an unsigned number, from 0 to 4294967295.
        /// </summary>
        private uint password;
        private string serverIp;
        private ushort serverPort;
        private bool isMonitoringEnabled;
        private string macAddress;
        private uint controllerNumber;
        private string firmwareVersion;
        /// <summary>
        /// A byte, so the interval ranges from 0 to 255 seconds.
        /// </summary>
        private byte pushStatusInterval;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Ip { get => ip; set => Set(ref ip, value); }

        public string Netmask { get => netmask; set => Set(ref netmask, value); }

        public string Gateway { get => gateway; set => Set(ref gateway, value); }

        public ushort Port { get => port; set => Set(ref port, value); }

        public uint Password { get => password; set => Set(ref password, value); }

        public string ServerIp { get => serverIp; set => Set(ref serverIp, value); }

        public ushort ServerPort { get => serverPort; set => Set(ref serverPort, value); }

        public bool IsMonitoringEnabled { get => isMonitoringEnabled; set => Set(ref isMonitoringEnabled, value); }

        public string MacAddress { get => macAddress; set => Set(ref macAddress, value); }

        public uint ControllerNumber { get => controllerNumber; set => Set(ref controllerNumber, value); }

        public string FirmwareVersion { get => firmwareVersion; set => Set(ref firmwareVersion, value); }

        /// <summary>
        /// Seconds between the status messages the controller pushes.
        /// </summary>
        public byte PushStatusInterval { get => pushStatusInterval; set => Set(ref pushStatusInterval, value); }

        /// <summary>
        /// CallerMemberName fills propertyName from the calling property. For example, setting Port
        /// to 8000 twice raises PropertyChanged("Port") only once.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer compares strings by value and treats null as equal to null, so
            // assigning null over null raises nothing.
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            // Raised after the field is stored, so handlers read the new value; with no subscriber
            // nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
