/*
 * Serializes a holiday list into the payload of an Add command for the holidays group. Years,
 * months and days go out as three separate arrays rather than one record per holiday, each padded
 * with zeros to 32 items. The nth item of each array together describes the nth holiday.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using MoreLinq;


namespace TallaRen.GalvoLor.Commands.Holidays
{
    internal sealed class AddCommand : Command
    {
        #region Fields

        private readonly Data.Holidays holidays;

        #endregion


        #region Constructors

        public AddCommand(Data.Holidays holidays, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Holidays, ECommandAction.Add, connector)
        {
            this.holidays = holidays;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                // MoreLinq Pad only lengthens a sequence. With 3 holidays, 29 zero values follow,
                // while a list longer than 32 is written in full and makes each array longer than
                // 32.
                this.holidays.Select(item => (ushort)item.Year).Pad(32).ForEach(item => message.Write(item));
                this.holidays.Select(item => (byte)item.Month).Pad(32).ForEach(item => message.Write(item));
                this.holidays.Select(item => (byte)item.Day).Pad(32).ForEach(item => message.Write(item));

                return message.Message;
            }
        }

        #endregion
    }
}
