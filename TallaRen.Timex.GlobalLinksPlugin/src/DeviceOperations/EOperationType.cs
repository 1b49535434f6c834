namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations
{
    /// <summary>
    /// The device operations a rule can queue; each has the OperationTypeXPO type of the same name.
    /// </summary>
    internal enum EOperationType
    {
        ApplyTerminalSettingsOperation,
        FlushAllDataOperation,
        GetDataOperation,
        RemoveAdminsOperation,
        RestartOperation,
        ShutdownOperation,
        SyncTimeOperation,
        UploadDataOperation,
        OpenDoorOperation,
        CloseDoorOperation,
        UnblockDoorOperation,
        TurnOnOutputOperation,
        TurnOffOutputOperation,
        ImpulseOutputOperation,
        ClearAlarmOperation
    }
}
