/*
 * Reads one gate record from the controller and rebuilds its door list from the answer payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

namespace TallaRen.GalvoLor.Commands.Gate
{
    sealed class ReadCommand : RecordManipulator
    {
        public Data.Gate Get()
        {
            var message = new MessageReader(Send());

            var result = new Data.Gate
            {
                Number = message.ReadByte()
            };

            message.ReadBool();
            message.Skip(1);

            // Only the first count door slots are read and the padding after them is ignored, so a
            // gate saved with three doors reads back with three.
            var count = message.ReadByte();

            result.Doors.AddRange(Enumerable
                .Range(0, count)
                .Select(_ => message.ReadByte()));

            return result;
        }

        public ReadCommand(byte number, Connector connector)
            : base(EGroupCommandType.Gates, number, connector)
        {
        }
    }
}
