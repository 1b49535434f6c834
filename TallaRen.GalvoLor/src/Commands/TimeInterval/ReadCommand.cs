/*
 * Reads one time-interval record and turns its byte fields back into start and stop TimeSpans.
 */
using TallaRen.GalvoLor.Communication;
using System;
using DataTimeInterval = TallaRen.GalvoLor.Data.TimeInterval;

namespace TallaRen.GalvoLor.Commands.TimeInterval
{
    sealed class ReadCommand : RecordManipulator
    {
        public DataTimeInterval Get()
        {
            var message = new MessageReader(Send());

            var result = new DataTimeInterval
            {
                Number = message.ReadUshort()
            };
            message.ReadBool();
            message.Skip(1);
            var h1 = message.ReadByte();
            var m1 = message.ReadByte();
            var h2 = message.ReadByte();
            var m2 = message.ReadByte();
            message.Skip(4);
            // Seconds follow the four reserved bytes, so the hour and minute bytes are held in
            // locals until both seconds are read. Bytes 8, 30 and 15 give a start of 08:30:15.
            var s1 = message.ReadByte();
            var s2 = message.ReadByte();
            result.Start = new TimeSpan(h1, m1, s1);
            result.Stop = new TimeSpan(h2, m2, s2);

            return result;
        }

        public ReadCommand(int number, Connector connector)
            : base(EGroupCommandType.TimeIntervals, number, connector)
        {
        }
    }
}
