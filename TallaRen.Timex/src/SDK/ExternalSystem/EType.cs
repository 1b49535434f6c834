namespace TallaRen.Timex.SDK.ExternalSystem
{
    /// <summary>
    /// The kind of an element of an external system. The database keeps the number, so the values
    /// are explicit and must not change.
    /// </summary>
    public enum EType
    {
        AccessControlPanel = 0,
        AccessPoint = 1,
        Area = 2,
        ArmDisarm = 3,
        CashDeskPoint = 4,
        Device = 5,
        DeviceMelradex = 6,
        Door = 7,
        DoorSensor = 8,
        ExitButton = 9,
        ExternalSystem = 10,
        ExternalVideoSrc = 11,
        ExternalVideoSystem = 12,
        Input = 13,
        InputPin = 14,
        LenelSystems = 15,
        Lock = 16,
        MelradexAccessPoint = 17,
        MelradexInput = 18,
        MelradexInputExitButton = 19,
        MelradexInputSensor = 20,
        MelradexOutput = 21,
        MelradexReader = 22,
        MelradexRegistrationPoint = 23,
        Output = 24,
        Panel = 25,
        PayConsole = 26,
        Reader = 27,
        ReaderMelradex = 28,
        RegPoint = 29,
        RegistrationPoint = 30,
        Relay = 31,
        SimpleIdentifierReader = 32,
        TamperInput = 33,
        gateWay = 34,
        holiday = 35,
        ioPair = 36,
        iot = 37,
        timeZone = 38,
        @lock = 39,
    }
}
