namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    /// <summary>
    /// A preset of the controller: how many doors it has and, per door, the numbers of its readers
    /// (255: none) and of its exit button and door sensor inputs.
    /// </summary>
    internal interface IConfiguration
    {
        byte[] Reader1 { get; }

        byte[] Reader2 { get; }

        byte[] InputExitButton { get; }

        byte[] InputSensor { get; }

        int DoorCount { get; }
    }
}
