using System.Text;

namespace TallaRen.Timex.SatelSdk.Data
{
    /// <summary>
    /// A partition, zone or output as the panel's name record describes it.
    /// </summary>
    public abstract class NamedDevice
    {
        /// <param name="number">The device's number.</param>
        /// <param name="record">The name record: device type, number, type/function byte, 16 bytes of name.</param>
        /// <param name="encoding">The code page the names are stored in on the panel.</param>
        internal NamedDevice(int number, byte[] record, Encoding encoding)
        {
            Number = number;
            Type = record[2];
            Name = encoding.GetString(record, 3, 16).TrimEnd();
        }

        public int Number { get; }

        /// <summary>
        /// The partition type, zone reaction or output function, as the panel numbers them.
        /// </summary>
        public int Type { get; }

        public string Name { get; }
    }
}
