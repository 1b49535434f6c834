/*
 * Requests a state snapshot from the settings group by sending one byte that names the requested
 * state. Each public reading method calls Send again, then reads one value per door up to the
 * maximum count in Constants. The reply is read as booleans or as door modes, depending on which
 * method is called.
 */
using System.Collections.Generic;
using System.Linq;

using TallaRen.GalvoLor.Communication;
using TallaRen.GalvoLor.Data;


namespace TallaRen.GalvoLor.Commands.State
{
    internal sealed class StateChecker : Command
    {
        #region Fields

        private readonly EState state;

        #endregion


        #region Constructors

        public StateChecker(EState state, Connector connector)
            : base(ECommandType.ServiceCommand, EGroupCommandType.Settings, ECommandAction.CheckState, connector)
        {
            this.state = state;
        }

        #endregion


        #region Properties

        protected override IEnumerable<byte> Data
        {
            get
            {
                var message = new MessageWriter();
                message.Write((byte)this.state);

                return message.Message;
            }
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Reads Constants.MaxDoorsCount booleans in order from a fresh reply, one per position.
        /// </summary>
        public List<bool> GetDoors()
        {
            var message = new MessageReader(this.Send());

            return Enumerable.Range(0, Constants.MaxDoorsCount).Select(_ => message.ReadBool()).ToList();
        }

        /// <summary>
        /// Reads Constants.MaxDoorsCount bytes in order from a fresh reply and casts each one to
        /// EDoorMode.
        /// </summary>
        public List<EDoorMode> GetModeDoors()
        {
            var message = new MessageReader(this.Send());

            return Enumerable.Range(0, Constants.MaxDoorsCount).Select(_ => (EDoorMode)message.ReadByte()).ToList();
        }

        private List<ushort> GetInputs()
        {
            var message = new MessageReader(this.Send());

            return Enumerable.Range(0, Constants.MaxInputsCount).Select(_ => message.ReadUshort()).ToList();
        }

        #endregion
    }
}
