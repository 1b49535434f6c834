/*
 * Serializes a time interval as a service Add request in the time-intervals group. Its start and
 * stop times are written as single-byte components in the order the TimeInterval ReadCommand
 * expects.
 */
using System.Collections.Generic;
using TallaRen.GalvoLor.Communication;
using DataTimeInterval = TallaRen.GalvoLor.Data.TimeInterval;

namespace TallaRen.GalvoLor.Commands.TimeInterval
{
    sealed class AddCommand : Command
    {
        private readonly DataTimeInterval interval;

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(interval.Number);
                message.Write(true);
                message.WriteReserved(1);
                // TimeSpan.Hours is the hour component only, so any days are dropped. A start of
                // 08:30:15 gives 8 and 30 here, and 15 goes in the seconds slot after the four
                // reserved bytes.
                message.Write((byte) interval.Start.Hours);
                message.Write((byte) interval.Start.Minutes);
                message.Write((byte) interval.Stop.Hours);
                message.Write((byte) interval.Stop.Minutes);
                message.WriteReserved(4);
                message.Write((byte) interval.Start.Seconds);
                message.Write((byte) interval.Stop.Seconds);
                
                return message.Message;
            }
        }

        public AddCommand(DataTimeInterval interval, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.TimeIntervals, ECommandAction.Add, connector)
        {
            this.interval = interval;
        }
    }
}
