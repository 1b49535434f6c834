/*
 * Two-door layout: door 0 uses readers 0 and 1 and inputs 0 and 1, and door 1 uses readers 2 and 3
 * and inputs 2 and 3.
 */
namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Контроллер на два выхода
    /// </summary>
    internal sealed class TwoDoorsConfiguration : IConfiguration
    {
        public byte[] Reader1 => new[] { (byte)0, (byte)2 };

        public byte[] Reader2 => new[] { (byte)1, (byte)3 };

        public byte[] InputExitButton => new[] {(byte)0, (byte)2};

        public byte[] InputSensor => new[] { (byte)1, (byte)3 };

        public int DoorCount => 2;
    }
}
