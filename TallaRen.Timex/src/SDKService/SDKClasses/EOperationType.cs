namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EOperationType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.Shared.XPO.Operation")]
    public enum EOperationType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplySettings,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GetData,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EraseAllData,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncrementApplySettings,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncrementUploadData,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LoadSettings,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OpenDoor,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveAdmins,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Restart,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Shutdown,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SyncTime,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UploadData,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpdateFirmware,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Realtime,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CloseDoor,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnblockDoor,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetNormalDoorState,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connect,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadConfiguration,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmInMode0,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmInMode1,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmInMode2,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disarm,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClearAlarm,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bypass,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnBypass,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TestConnect,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmInMode3,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CollectEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TurnOnOutput,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TurnOffOutput,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeleteObject,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Impulse,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetGuards,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartPatrol,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClosePatrol,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Initialize,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Record,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StopRecord,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordInTimeLapse,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlayOnlineVideo,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlayArchiveVideo,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImportCheckpoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadCard,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImportData,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SynchronizeConfiguration,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BlockDoor,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reconfigure,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Activate,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deactivate,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ImportVeins,
    }
}
