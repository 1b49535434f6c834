/*
 * Serializes a reader rule into the payload of an Add command for the reader-rule group. The
 * payload holds a true flag, type and number, then eight groups stored column by column, sixteen
 * reserved bytes and the rule length.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;

using MoreLinq;


namespace TallaRen.GalvoLor.Commands.ReaderRule
{
    internal sealed class AddCommand : Command
    {
        #region Fields

        private readonly Data.ReaderRule readerRule;

        #endregion


        #region Constructors

        public AddCommand(Data.ReaderRule readerRule, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.ReaderRule, ECommandAction.Add, connector)
        {
            this.readerRule = readerRule;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();

                message.Write(true);
                message.Write(this.readerRule.Type);
                message.Write(this.readerRule.Number);

                // Groups are padded to eight with empty Group objects. Each field is then written
                // as its own eight-item array, so the bytes run all starts, then all lengths, and
                // so on. A list longer than eight is written in full and lengthens every array.
                var groups = this.readerRule.Groups.Pad(8, new Data.ReaderRule.Group()).ToList();

                groups.Select(item => item.Start).ForEach(message.Write);
                groups.Select(item => item.Length).ForEach(message.Write);
                groups.Select(item => item.CrcByteNumber).ForEach(message.Write);
                groups.Select(item => item.CrcStatus).ForEach(message.Write);
                groups.Select(item => item.IsActive).ForEach(message.Write);
                message.WriteReserved(16);
                message.Write(this.readerRule.Length);

                return message.Message;
            }
        }

        #endregion
    }
}
