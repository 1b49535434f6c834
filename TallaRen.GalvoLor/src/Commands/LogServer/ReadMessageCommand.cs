/*
 * Decodes a received log-server message into an Event by handing the whole byte sequence to
 * MessageReader.ReadEvent.
 */
using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using System.Collections.Generic;

namespace TallaRen.GalvoLor.Commands.LogServer
{
    internal static class ReadMessageCommand
    {
        internal static Event Parse(IEnumerable<byte> receiveData)
        {
            return new MessageReader(receiveData).ReadEvent();
        }
    }
}
