/*
 * Sends a read request for one reader-rule record and decodes the reply into a ReaderRule. The
 * five eight-byte field arrays after the header are transposed by Zip into one row per group. Rows
 * that are entirely zero are dropped, so the empty padding groups written by the reader-rule Add
 * command do not come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Communication;
using Data = TallaRen.GalvoLor.Data;


namespace TallaRen.GalvoLor.Commands.ReaderRule
{
    using ReaderRule = TallaRen.GalvoLor.Data.ReaderRule;


    internal sealed class ReadCommand : RecordManipulator
    {
        public ReadCommand(ushort number, Connector connector)
            : base(EGroupCommandType.ReaderRule, number, connector, ECommandAction.Read)
        {
        }

        public Data.ReaderRule Get()
        {
            MessageReader message = new MessageReader(this.Send());

            Data.ReaderRule readerRule = new ReaderRule();

            message.ReadBool();
            readerRule.Type = message.ReadByte();
            readerRule.Number = message.ReadUshort();

            // Each row holds start, length, CRC byte number, CRC status and active flag for one
            // group. For example, a row of start 3 and all other fields zero is kept because one
            // byte is non-zero.
            readerRule.Groups.AddRange(
                Zip(Enumerable.Range(0, 5).Select(_ => message.Dequeue(8)))
                    .Where(item => item.Any(el => el != 0))
                    .Select(
                        item =>
                            new ReaderRule.Group
                                {
                                    Start = item[0],
                                    Length = item[1],
                                    CrcByteNumber = item[2],
                                    CrcStatus = item[3],
                                    IsActive = Convert.ToBoolean(item[4])
                                }));

            message.Skip(16);
            readerRule.Length = message.ReadUshort();

            return readerRule;
        }

        /// <summary>
        /// Transposes equal-length arrays: the first yielded array holds element 0 of every input,
        /// the second holds element 1, and so on. Iteration stops when any input runs out, and an
        /// empty input list yields nothing.
        /// </summary>
        private static IEnumerable<T[]> Zip<T>(IEnumerable<T[]> enumerables)
        {
            // ToList runs every Dequeue here, so all forty group bytes are consumed before the
            // Skip that follows the call.
            var enumerators = enumerables.Select(inp => inp.GetEnumerator()).ToList();

            while (enumerators.Any() && enumerators.All(item => item.MoveNext()))
            {
                yield return enumerators.Select(item => (T)item.Current).ToArray();
            }
        }
    }
}
