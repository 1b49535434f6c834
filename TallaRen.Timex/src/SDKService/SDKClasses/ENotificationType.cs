namespace TallaRen.Timex.SDKService.SDKClasses {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ENotificationType", Namespace="http://schemas.datacontract.org/2004/07/TallaRen.Timex.SDKService.SDKClas" +
        "ses")]
    public enum ENotificationType {

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessGrantedDoorStayClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessGrantedEmergencyCodeEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessGrantedEnterOkEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessGrantedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessGrantedMultiCardEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessLevels,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessPoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessPointsStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessUnderDuressEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Adjustments,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdjustmentTypes,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Areas,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArmFailedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttackEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttackRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuditLogInEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuditLogOutEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuditObjectChangedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuditObjectCreatedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuditObjectDeletedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BaseCheckPoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BasePluginGlobalLinks,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BreakingDeviceEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BurglaryEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BurglaryRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BypassEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CheckPointEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectionLostEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectionRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DailyRoutes,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DailyRoutesWithIndexes,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Departments,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceConnectedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceDisconnectedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceFirmwares,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceRebootedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DevicesForService,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DevicesForUI,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DevicesStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DirectedAreas,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DisarmEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorBlockedByRemoteEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorBlockedByTimeZoneEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorBlockedTriggerEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorBreakOffEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorBreakOnEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorClosedOnCommandEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorDeactivatedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorDeactivatedExitButtonEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedByOperatorEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedTooLongEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedTooLongOffEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedTooLongOnEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorOpenedUnexpectedlyEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorTriggeredOnCommandEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorUnblockedByFirstAccessEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorUnblockedByRemoteEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorUnblockedByTimeZoneEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorUnblockedTriggerEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DrvChannelWarningEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuressEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DuressRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DvrChannelAlarmEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DvrChannelInfoEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DvrDeviceAlarmEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DvrDeviceInfoEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DvrDeviceWarningEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Employees,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EmployeesStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EnterAreaEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Events,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExitButtonEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExpiredValidityPeriodEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FilteringSettings,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FireEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FireRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalLinkEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalLinks,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GlobalLinkStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GroupCategories,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputBreakLineEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputBreakLineRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputOffEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputOnEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputRequestExitEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputShortCircuitEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputShortCircuitRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAccessLevelEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidCodeEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidIdentificationModeEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidTimeZoneEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LockRecords,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogicalTimeZones,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ModeGatewayViolationEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MulticardCategories,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationCanceledEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationCompletedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationFailedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationsForService,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationsForUI,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationStartedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperatorEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperatorPatrolClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperatorPatrolStartedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Outputs,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutputTurnOffEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutputTurnOnEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PatrolClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PatrolStartedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PluginsOfSystem,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PluginsOfSystemForService,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Posts,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PowerSupplyOffEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PowerSupplyRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadingDelayEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadyDeviceEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegistrationPoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportsPlugins,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReportTemplates,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResetEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RestoreEnterEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoutePoints,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Routes,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoutesSchedules,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RoutesWithBeginTime,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunExeFailedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunExeSuccessEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SabotageEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SabotageRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Schedules,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ScoreboardCellsSettings,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceInfoEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Services,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Shifts,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartDeviceEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SystemObjectStatuses,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Systems,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimexImages,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TimexOperators,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TriggerEnterEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TriggerLinkageEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TroubleEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TroubleRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnBypassEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownCardFormatEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownIdentifierEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VideoRecordingEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationGuardRouteEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationOperatorPatrolClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationOperatorPatrolStartedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationPatrolClosedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationPatrolStartedEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ViolationRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarningEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarningRestoredEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorkingAreas,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Workstations,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorktimeEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongCardCodeRuleEvents,

        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZppViolationEvents,
    }
}
