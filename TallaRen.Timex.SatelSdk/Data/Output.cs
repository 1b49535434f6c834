/*
 * An output whose number, function and name NamedDevice decodes from its record.
 */
using System.Text;

namespace TallaRen.Timex.SatelSdk.Data
{
    public class Output : NamedDevice
    {
        internal Output(int number, byte[] record, Encoding encoding) : base(number, record, encoding)
        {
        }
    }
}
