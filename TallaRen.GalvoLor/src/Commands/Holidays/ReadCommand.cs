/*
 * Sends the holiday read request and rebuilds dates from three parallel 32-slot tables in the
 * reply: 16-bit years, then month bytes, then day bytes.
 */
using System;
using System.Linq;

using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Holidays
{
    /// <summary>
    /// Reads the 32-slot holiday tables back into dates.
    /// </summary>
    internal sealed class ReadCommand : Command
    {
        public ReadCommand(Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Holidays, ECommandAction.Read, connector)
        {
        }

        public Data.Holidays Get()
        {
            MessageReader message = new MessageReader(this.Send());

            // Reads must follow this order to match the reply layout.
            var years = Enumerable.Range(0, 32).Select(_ => message.ReadUshort()).ToArray();
            var months = message.Dequeue(32).ToArray();
            var days = message.Dequeue(32).ToArray();

            // A zero year marks an empty slot and is skipped; kept slots retain their index, so
            // slot 3 pairs years[3] with months[3] and days[3]. Out-of-range month or day makes
            // the DateTime constructor throw.
            return
                new Data.Holidays(
                    years.Select((year, index) => new { year, index }).Where(item => item.year > 0)
                        .Select(item => new DateTime(item.year, months[item.index], days[item.index])));
        }
    }
}
