/*
 * Serializes an access level into the payload of an Add command for the access-level group. The
 * Data getter writes a fixed layout: the record number, a true flag and three reserved bytes. Then
 * come per-reader arrays covering readers 0 to 63, two bit masks built from 64 flags each, and
 * fourteen reserved bytes. Readers missing from the access level's list get a default entry, so
 * every array keeps its full length whatever the list holds.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Common;
using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using MoreLinq;


namespace TallaRen.GalvoLor.Commands.AccessLevel
{
    internal sealed class AddCommand : Command
    {
        #region Fields

        private readonly Data.AccessLevel accessLevel;

        #endregion


        #region Constructors

        public AddCommand(Data.AccessLevel accessLevel, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.AccessLevels, ECommandAction.Add, connector)
        {
            this.accessLevel = accessLevel;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(this.accessLevel.Number);
                message.Write(true);
                message.WriteReserved(3);

                // activeReaders[i] is true when any entry names reader i. Readers above 63 are
                // never looked at, and this list later becomes the active-reader mask.
                var activeReaders =
                    Enumerable.Range(0, 64)
                      .Select(i => this.accessLevel.ZoneAndAccessModes.Any(item => item.ReaderNumber == i))
                      .ToList();

                // Yields exactly one entry per reader index 0..63. A reader with no entry gets a
                // default one with only ReaderNumber set, while two entries for the same reader
                // make SingleOrFallback throw.
                var doorConfigs =
                    activeReaders.Select(
                        (isActive, index) =>
                        this.accessLevel.ZoneAndAccessModes.Where(item => item.ReaderNumber == index).SingleOrFallback(
                            () => new Data.AccessLevel.ZoneAndAccessMode { ReaderNumber = (byte)index }))
                      .OrderBy(item => item.ReaderNumber)
                      .ToList();

                doorConfigs.Select(item => item.ZoneNumber).ForEach(message.Write);
                // Packs access modes two per byte, the even reader in the high nibble and the odd
                // reader in the low one. For example, modes 2 and 5 give (2<<4)|5 = 0x25, so 64
                // modes become 32 bytes, and each mode must fit in four bits.
                doorConfigs.Select(item => item.AccessMode).Cast<byte>().Batch(2).Select(item => item.ToArray())
                           .Select(item => (byte)((item[0] << 4) | item[1]))
                           .ForEach(message.Write);

                message.Write(activeReaders.ToMask());

                message.Write(doorConfigs.Select(item => item.IsTriggerModeOn).ToMask());

                message.WriteReserved(14);

                return message.Message;
            }
        }

        #endregion
    }
}
