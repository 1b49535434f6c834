/*
 * A partition whose number, type and name NamedDevice decodes from its record.
 */
using System.Text;

namespace TallaRen.Timex.SatelSdk.Data
{
    public class Partition : NamedDevice
    {
        internal Partition(int number, byte[] record, Encoding encoding) : base(number, record, encoding)
        {
        }
    }
}
