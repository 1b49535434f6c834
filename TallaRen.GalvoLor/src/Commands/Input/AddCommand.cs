/*
 * Serializes an input's settings into the payload of an Add command for the inputs group. Fields
 * go out in the order the input ReadCommand reads them back: number, a true flag, type and
 * polarity as bytes, and five levels. Then come two reserved bytes, debounce, the stop-relay flag,
 * the time zone settings, the inverted control flag and eleven reserved bytes.
 */
using System.Collections.Generic;

using TallaRen.GalvoLor.Communication;


namespace TallaRen.GalvoLor.Commands.Input
{
    using TallaRen.GalvoLor.Data;


    internal sealed class AddCommand : Command
    {
        #region Fields

        private readonly Data.Input input;

        #endregion


        #region Constructors

        public AddCommand(Data.Input input, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Inputs, ECommandAction.Add, connector)
        {
            this.input = input;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var data = new MessageWriter();

                data.Write(this.input.Number);
                data.Write(true);
                data.Write((byte)this.input.Type);
                data.Write((byte)this.input.PolarityType);
                data.Write(this.input.EventMinLevel);
                data.Write(this.input.EventMaxLevel);
                data.Write(this.input.NormalMinLevel);
                data.Write(this.input.NormalMaxLevel);
                data.Write(this.input.UncontrolLevel);
                data.WriteReserved(2);
                data.Write(this.input.Debounce);
                data.Write(this.input.IsStopRelay);

                data.Write(this.input.IsTimeZoneEnable);
                data.Write(this.input.TimeZoneNumber);

                // IsControl is sent inverted, and the input ReadCommand inverts it again on
                // reading, so the two must change together.
                data.Write(!this.input.IsControl);
                data.WriteReserved(11);

                return data.Message;
            }
        }

        #endregion
    }
}
