/*
 * A zone whose number, reaction and name NamedDevice decodes from its record.
 */
using System.Text;

namespace TallaRen.Timex.SatelSdk.Data
{
    public class Zone : NamedDevice
    {
        internal Zone(int number, byte[] record, Encoding encoding) : base(number, record, encoding)
        {
        }
    }
}
