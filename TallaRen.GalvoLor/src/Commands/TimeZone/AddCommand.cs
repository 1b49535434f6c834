/*
 * Serializes a time zone as a service Add request in the time-zones group. The payload is the
 * number, a true flag, two reserved bytes, then five interval numbers for each of the seven
 * weekdays and for holidays.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;
using MoreEnumerable = MoreLinq.MoreEnumerable;
using DataTimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace TallaRen.GalvoLor.Commands.TimeZone
{
    sealed class AddCommand : Command
    {
        private readonly DataTimeZone timeZone;

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(timeZone.Number);
                message.Write(true);
                message.WriteReserved(2);

                // Pads one day's list with zeros to five entries and writes each entry as a
                // ushort, so intervals 3 and 7 become 3, 7, 0, 0, 0. Pad only lengthens, so a day
                // must hold at most five intervals or the following days' slots shift.
                var write = (IEnumerable<ushort> intervals) =>
                {
                    MoreEnumerable.Pad(intervals, 5)
                        .ForEach(item => message.Write(item));
                };

                // This day order is the order in which ReadCommand parses the blocks.
                write(timeZone.MondayIntervals);
                write(timeZone.TuesdayIntervals);
                write(timeZone.WednesdayIntervals);
                write(timeZone.ThursdayIntervals);
                write(timeZone.FridayIntervals);
                write(timeZone.SaturdayIntervals);
                write(timeZone.SundayIntervals);
                write(timeZone.HolidayIntervals);

                return message.Message;
            }
        }

        public AddCommand(DataTimeZone timeZone, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.TimeZones, ECommandAction.Add, connector)
        {
            this.timeZone = timeZone;
        }
    }
}
