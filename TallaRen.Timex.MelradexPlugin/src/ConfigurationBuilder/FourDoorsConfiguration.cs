/*
 * Fixed layout for four doors: door i uses reader i, exit button input 2i and sensor input 2i+1,
 * and the second reader is 255 for every door. Each getter returns a new array, so a caller that
 * changes one cannot affect later reads.
 */
namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    internal sealed class FourDoorsConfiguration : IConfiguration
    {
        #region IConfiguration Members

        public byte[] Reader1
        {
            get { return new byte[] { 0, 1, 2, 3 }; }
        }

        public byte[] Reader2
        {
            get { return new byte[] { 255, 255, 255, 255 }; }
        }

        public byte[] InputExitButton
        {
            // Even inputs go to exit buttons and odd inputs to door sensors, so the four doors use
            // inputs 0 to 7.
            get { return new byte[] { 0, 2, 4, 6 }; }
        }

        public byte[] InputSensor
        {
            get { return new byte[] { 1, 3, 5, 7 }; }
        }

        public int DoorCount
        {
            get { return 4; }
        }

        #endregion
    }
}
