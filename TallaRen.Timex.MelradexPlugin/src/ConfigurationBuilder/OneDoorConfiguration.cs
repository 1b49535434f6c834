/*
 * One-door layout: readers 0 and 1, exit button on input 0 and door sensor on input 1, each array
 * holding one entry.
 */
namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Обыкновенный контроллер
    /// </summary>
    internal sealed class OneDoorConfiguration : IConfiguration
    {
        public byte[] InputExitButton => new[] {(byte) 0};

        public byte[] InputSensor => new[] {(byte)1};

        public byte[] Reader1 => new[] { (byte)0};

        public byte[] Reader2 => new[] { (byte)1 };

        public int DoorCount => 1;
    }
}
