/*
 * Holds a device's network, push, input and Wiegand settings together with identity and status
 * values. Properties with public setters form the editable part, while those with internal setters
 * are only set inside this assembly. EqualsEditableProperties lets callers tell whether edits
 * changed anything. Copy gives an independent instance to edit.
 */
namespace TallaRen.GalvoLor.Data {
    using System;
    using System.Linq;
    using System.Net;

    public sealed class Descriptor {
        public uint Number { get; set; }

        public byte PushStatusInterval { get; set; }

        public bool PushOn { get; set; }

        public IPAddress IP { get; set; }

        public IPAddress Mask { get; set; }

        public IPAddress Gateway { get; set; }

        public ushort Port { get; set; }

        public IPAddress ServerIP { get; set; }

        public ushort ServerPort { get; set; }

        public byte[] MacAddress { get; set; }

        /// <summary>
        /// The properties from here through IsCryptOn can be read by anyone but set only within
        /// this assembly.
        /// </summary>
        public uint HardwareVersion { get; internal set; }

        public uint FirmwareVersion { get; internal set; }

        public decimal ProcessorID { get; internal set; }

        public int RebootsNumber { get; internal set; }

        public DateTime LastStartTime { get; internal set; }

        public bool IsCryptOn { get; internal set; }

        public ushort InputResistor1 { get; set; }

        public ushort InputResistor2 { get; set; }

        public ushort InputResistor3 { get; set; }

        public float InputSupplyVoltage { get; set; }

        public ushort WiegandImpulseSignalMax { get; set; }

        public ushort WiegandImpulseTimeoutMax { get; set; }

        public ushort WiegandTimeout { get; set; }

        public uint BootloaderVersion { get; set; }

        /// <summary>
        /// Compares the publicly settable settings but skips BootloaderVersion and the internally
        /// set values. The MAC is matched byte by byte in order. The voltage uses float.Equals, so
        /// two NaN values count as equal.
        /// </summary>
        public bool EqualsEditableProperties(Descriptor other) =>
            this.Number == other.Number &&
            this.PushStatusInterval == other.PushStatusInterval &&
            this.PushOn == other.PushOn &&
            this.IP.Equals(other.IP) &&
            this.Mask.Equals(other.Mask) &&
            this.Gateway.Equals(other.Gateway) &&
            this.Port == other.Port &&
            this.ServerIP.Equals(other.ServerIP) &&
            this.ServerPort == other.ServerPort &&
            this.MacAddress.SequenceEqual(other.MacAddress) &&
            this.InputResistor1 == other.InputResistor1 &&
            this.InputResistor2 == other.InputResistor2 &&
            this.InputResistor3 == other.InputResistor3 &&
            this.InputSupplyVoltage.Equals(other.InputSupplyVoltage) &&
            this.WiegandImpulseSignalMax == other.WiegandImpulseSignalMax &&
            this.WiegandImpulseTimeoutMax == other.WiegandImpulseTimeoutMax &&
            this.WiegandTimeout == other.WiegandTimeout;

        public Descriptor Copy() {
            // MemberwiseClone copies the value properties, but the addresses and the MAC array
            // would still be shared references. Rebuilding each one from its bytes means editing
            // the copy leaves the original untouched.
            var copy = (Descriptor)this.MemberwiseClone();
            copy.IP = new IPAddress(this.IP.GetAddressBytes());
            copy.Mask = new IPAddress(this.Mask.GetAddressBytes());
            copy.Gateway = new IPAddress(this.Gateway.GetAddressBytes());
            copy.ServerIP = new IPAddress(this.ServerIP.GetAddressBytes());
            copy.MacAddress = (byte[])this.MacAddress.Clone();

            return copy;
        }
    }
}
