/*
 * Reads one time-zone record and fills each day's interval list from fixed blocks of five ushorts.
 * The days are read in the same order the time-zone AddCommand writes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;
using DataTimeZone = TallaRen.GalvoLor.Data.TimeZone;

namespace TallaRen.GalvoLor.Commands.TimeZone
{
    sealed class ReadCommand : RecordManipulator
    {
        public DataTimeZone Get()
        {
            var message = new MessageReader(Send());

            var result = new DataTimeZone
            {
                Number = message.ReadByte()
            };

            message.ReadBool();
            message.Skip(2);

            AddToList(result.MondayIntervals, message);
            AddToList(result.TuesdayIntervals, message);
            AddToList(result.WednesdayIntervals, message);
            AddToList(result.ThursdayIntervals, message);
            AddToList(result.FridayIntervals, message);
            AddToList(result.SaturdayIntervals, message);
            AddToList(result.SundayIntervals, message);
            AddToList(result.HolidayIntervals, message);

            return result;
        }

        /// <summary>
        /// Reads all five values even when some are zero, so the reader stays aligned for the next
        /// day, then drops the zeros that AddCommand writes as padding. For example, 3, 7, 0, 0, 0
        /// adds 3 and 7. AddRange enumerates the query at once, so these reads finish before the
        /// next day's call.
        /// </summary>
        private static void AddToList(List<ushort> intervals, MessageReader messageReader)
        {
            intervals.AddRange(Enumerable
                .Range(0, 5)
                .Select(_ => messageReader.ReadUshort())
                .Where(item => item != 0));
        }

        public ReadCommand(int number, Connector connector)
            : base(EGroupCommandType.TimeZones, number, connector)
        {
        }
    }
}
