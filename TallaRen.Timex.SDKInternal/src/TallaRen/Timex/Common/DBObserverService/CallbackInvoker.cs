/*
 * Routes one notification, an ENotificationType value together with an array of id strings, to the
 * matching method on a ClientCallbackClient proxy. Invoke is static and the class declares no
 * fields, so it keeps no state between calls and needs no instance or setup order. The caller
 * supplies both the proxy and the ids on every call. No proxy call here sits inside a try block,
 * so an exception raised by a callback propagates unchanged to whoever called Invoke. An unhandled
 * type ends in an ArgumentException.
 */
using TallaRen.Timex.SDKService.SDKClasses;
using TallaRen.Timex.SDKService.WSDL;
using System;

namespace TallaRen.Timex.Common.DBObserverService
{
    /// <summary>
    /// Maps each notification type to the one matching callback method on the client proxy, so a
    /// single subscription channel can carry every kind of change or event notification.
    /// </summary>
    public class CallbackInvoker
    {
        /// <summary>
        /// The ids array is passed through unchanged to the callback; this method does not inspect,
        /// copy or filter it, so null or empty arrays reach the client as given.
        /// </summary>
        public static void Invoke(ClientCallbackClient callbackClient, ENotificationType type, string[] ids)
        {
            // Every case returns straight after its call, so at most one callback is invoked per
            // notification and nothing runs after the switch for a handled type.
            switch(type)
            {
                // Access-granted variants each have their own callback; keep the case label and
                // the callback name paired when adding a variant, since the compiler cannot catch
                // a swapped pairing.
                case ENotificationType.AccessGrantedDoorStayClosedEvents:
                    // callbackClient is not checked for null before the switch. A null proxy
                    // therefore fails here, or at any other handled case, with a
                    // NullReferenceException. An unhandled type still reaches the default branch
                    // and throws ArgumentException, because that branch never touches the proxy.
                    callbackClient.OnAccessGrantedDoorStayClosedEvents(ids);
                    // Every case returns and default throws, so the end of the switch is
                    // unreachable. A statement added after the switch would never execute for any
                    // type, and the compiler would flag it as unreachable.
                    return;
                // This case does not also call OnAccessGrantedEvents. One type reaches one
                // callback, so the general access-granted callback further down is not invoked for
                // emergency-code notifications.
                case ENotificationType.AccessGrantedEmergencyCodeEvents:
                    callbackClient.OnAccessGrantedEmergencyCodeEvents(ids);
                    return;
                case ENotificationType.AccessGrantedEnterOkEvents:
                    callbackClient.OnAccessGrantedEnterOkEvents(ids);
                    return;
                // AccessGrantedEvents is the plain member of the access-granted group. The
                // door-stay-closed, emergency-code, enter-ok and multi-card variants each reach
                // only their own callback, never this one.
                case ENotificationType.AccessGrantedEvents:
                    callbackClient.OnAccessGrantedEvents(ids);
                    return;
                case ENotificationType.AccessGrantedMultiCardEvents:
                    callbackClient.OnAccessGrantedMultiCardEvents(ids);
                    return;
                // From here on, members ending in Events are mixed with plain collection names
                // such as AccessLevels and AccessPoints. The switch treats both kinds alike: it
                // chooses the callback and forwards the ids, with no other handling.
                case ENotificationType.AccessLevels:
                    callbackClient.OnAccessLevels(ids);
                    return;
                case ENotificationType.AccessPoints:
                    callbackClient.OnAccessPoints(ids);
                    return;
                // AccessPoints and AccessPointsStatuses are separate types with separate
                // callbacks, so a notification of one never triggers the other.
                case ENotificationType.AccessPointsStatuses:
                    callbackClient.OnAccessPointsStatuses(ids);
                    return;
                case ENotificationType.AccessUnderDuressEvents:
                    callbackClient.OnAccessUnderDuressEvents(ids);
                    return;
                // Adjustments and AdjustmentTypes differ only by a suffix. The label and the
                // method name must carry the same suffix for the intended callback to fire.
                case ENotificationType.Adjustments:
                    callbackClient.OnAdjustments(ids);
                    return;
                case ENotificationType.AdjustmentTypes:
                    callbackClient.OnAdjustmentTypes(ids);
                    return;
                case ENotificationType.Areas:
                    callbackClient.OnAreas(ids);
                    return;
                // Arm types: ArmEvents (accepted) goes to OnArmEvents and ArmFailedEvents (not
                // accepted) goes to OnArmFailedEvents.
                case ENotificationType.ArmEvents:
                    callbackClient.OnArmEvents(ids);
                    return;
                case ENotificationType.ArmFailedEvents:
                    callbackClient.OnArmFailedEvents(ids);
                    return;
                // AttackEvents and AttackRestoredEvents form one of several raised and restored
                // pairs, alongside burglary, duress, fire, sabotage, trouble, warning and
                // violation. Each half has its own case, so the restored callback is never
                // inferred from the raised one.
                case ENotificationType.AttackEvents:
                    callbackClient.OnAttackEvents(ids);
                    return;
                case ENotificationType.AttackRestoredEvents:
                    callbackClient.OnAttackRestoredEvents(ids);
                    return;
                // Audit login and logout types are named as their callbacks (OnAuditLogInEvents,
                // OnAuditLogOutEvents).
                case ENotificationType.AuditLogInEvents:
                    callbackClient.OnAuditLogInEvents(ids);
                    return;
                case ENotificationType.AuditLogOutEvents:
                    callbackClient.OnAuditLogOutEvents(ids);
                    return;
                // The audit object types are listed alphabetically. Case order has no effect on
                // behaviour, because each label is a distinct constant and only the label equal to
                // type is taken.
                case ENotificationType.AuditObjectChangedEvents:
                    callbackClient.OnAuditObjectChangedEvents(ids);
                    return;
                case ENotificationType.AuditObjectCreatedEvents:
                    callbackClient.OnAuditObjectCreatedEvents(ids);
                    return;
                case ENotificationType.AuditObjectDeletedEvents:
                    callbackClient.OnAuditObjectDeletedEvents(ids);
                    return;
                // BaseCheckPoints and BasePluginGlobalLinks are forwarded like every other type.
                // BasePluginGlobalLinks and GlobalLinks further down are separate cases, and
                // neither calls the other's callback.
                case ENotificationType.BaseCheckPoints:
                    callbackClient.OnBaseCheckPoints(ids);
                    return;
                case ENotificationType.BasePluginGlobalLinks:
                    callbackClient.OnBasePluginGlobalLinks(ids);
                    return;
                // BreakingDeviceEvents has no restored counterpart among the cases here, so only
                // this single callback exists for it.
                case ENotificationType.BreakingDeviceEvents:
                    callbackClient.OnBreakingDeviceEvents(ids);
                    return;
                case ENotificationType.BurglaryEvents:
                    callbackClient.OnBurglaryEvents(ids);
                    return;
                // BurglaryRestoredEvents goes to OnBurglaryRestoredEvents; the name must stay as it
                // is to match the generated client.
                case ENotificationType.BurglaryRestoredEvents:
                    callbackClient.OnBurglaryRestoredEvents(ids);
                    return;
                case ENotificationType.BypassEvents:
                    callbackClient.OnBypassEvents(ids);
                    return;
                // CheckPointEvents goes to OnCheckPointEvents, an events callback, unlike
                // BaseCheckPoints just above.
                case ENotificationType.CheckPointEvents:
                    callbackClient.OnCheckPointEvents(ids);
                    return;
                // ConnectionLostEvents and ConnectionRestoredEvents are handled independently.
                // Invoke keeps no record of a lost connection, so a restored notification is
                // forwarded even when no lost one was seen before it.
                case ENotificationType.ConnectionLostEvents:
                    callbackClient.OnConnectionLostEvents(ids);
                    return;
                case ENotificationType.ConnectionRestoredEvents:
                    callbackClient.OnConnectionRestoredEvents(ids);
                    return;
                // DailyRoutes and DailyRoutesWithIndexes reach different callbacks. Since ids are
                // plain strings, the callback chosen is the only thing that tells the client which
                // of the two types was sent.
                case ENotificationType.DailyRoutes:
                    callbackClient.OnDailyRoutes(ids);
                    return;
                case ENotificationType.DailyRoutesWithIndexes:
                    callbackClient.OnDailyRoutesWithIndexes(ids);
                    return;
                case ENotificationType.Departments:
                    callbackClient.OnDepartments(ids);
                    return;
                // The device connected, disconnected and rebooted types each get a separate call.
                // No case combines types, so a single notification never fans out to several
                // callbacks.
                case ENotificationType.DeviceConnectedEvents:
                    callbackClient.OnDeviceConnectedEvents(ids);
                    return;
                case ENotificationType.DeviceDisconnectedEvents:
                    callbackClient.OnDeviceDisconnectedEvents(ids);
                    return;
                // DeviceFirmwares is dispatched exactly like the event types. The switch does not
                // treat firmware or other collection types differently.
                case ENotificationType.DeviceFirmwares:
                    callbackClient.OnDeviceFirmwares(ids);
                    return;
                case ENotificationType.DeviceRebootedEvents:
                    callbackClient.OnDeviceRebootedEvents(ids);
                    return;
                // DevicesForService and DevicesForUI are distinct types that reach distinct
                // callbacks. The same split appears later for OperationsForService and
                // OperationsForUI.
                case ENotificationType.DevicesForService:
                    callbackClient.OnDevicesForService(ids);
                    return;
                // The enum and the client method both use "UI"; the same holds for
                // OperationsForUI below.
                case ENotificationType.DevicesForUI:
                    callbackClient.OnDevicesForUI(ids);
                    return;
                case ENotificationType.DevicesStatuses:
                    callbackClient.OnDevicesStatuses(ids);
                    return;
                case ENotificationType.DirectedAreas:
                    callbackClient.OnDirectedAreas(ids);
                    return;
                case ENotificationType.DisarmEvents:
                    callbackClient.OnDisarmEvents(ids);
                    return;
                // The three Blocked types here mirror Unblocked types further down (ByRemote,
                // ByTimeZone, Trigger). DoorUnblockedByFirstAccessEvents has no blocked
                // counterpart in this switch.
                case ENotificationType.DoorBlockedByRemoteEvents:
                    callbackClient.OnDoorBlockedByRemoteEvents(ids);
                    return;
                case ENotificationType.DoorBlockedByTimeZoneEvents:
                    callbackClient.OnDoorBlockedByTimeZoneEvents(ids);
                    return;
                case ENotificationType.DoorBlockedTriggerEvents:
                    callbackClient.OnDoorBlockedTriggerEvents(ids);
                    return;
                // DoorBreakOffEvents and DoorBreakOnEvents are two types, not one type with a
                // flag. The on or off state reaches the client only through which callback fires.
                case ENotificationType.DoorBreakOffEvents:
                    callbackClient.OnDoorBreakOffEvents(ids);
                    return;
                case ENotificationType.DoorBreakOnEvents:
                    callbackClient.OnDoorBreakOnEvents(ids);
                    return;
                case ENotificationType.DoorClosedEvents:
                    callbackClient.OnDoorClosedEvents(ids);
                    return;
                // DoorClosedOnCommandEvents is separate from DoorClosedEvents above, and only its
                // own callback runs. The same holds for DoorTriggeredOnCommandEvents further down.
                case ENotificationType.DoorClosedOnCommandEvents:
                    callbackClient.OnDoorClosedOnCommandEvents(ids);
                    return;
                case ENotificationType.DoorDeactivatedEvents:
                    callbackClient.OnDoorDeactivatedEvents(ids);
                    return;
                // DoorDeactivatedExitButtonEvents has its own callback. It does not also call
                // OnDoorDeactivatedEvents or OnExitButtonEvents.
                case ENotificationType.DoorDeactivatedExitButtonEvents:
                    callbackClient.OnDoorDeactivatedExitButtonEvents(ids);
                    return;
                case ENotificationType.DoorOpenedByOperatorEvents:
                    callbackClient.OnDoorOpenedByOperatorEvents(ids);
                    return;
                case ENotificationType.DoorOpenedEvents:
                    callbackClient.OnDoorOpenedEvents(ids);
                    return;
                // Three door-opened-too-long types exist: this one plus separate Off and On
                // variants, each with its own callback. None of them also triggers
                // OnDoorOpenedEvents.
                case ENotificationType.DoorOpenedTooLongEvents:
                    callbackClient.OnDoorOpenedTooLongEvents(ids);
                    return;
                case ENotificationType.DoorOpenedTooLongOffEvents:
                    callbackClient.OnDoorOpenedTooLongOffEvents(ids);
                    return;
                case ENotificationType.DoorOpenedTooLongOnEvents:
                    callbackClient.OnDoorOpenedTooLongOnEvents(ids);
                    return;
                case ENotificationType.DoorOpenedUnexpectedlyEvents:
                    callbackClient.OnDoorOpenedUnexpectedlyEvents(ids);
                    return;
                case ENotificationType.DoorTriggeredOnCommandEvents:
                    callbackClient.OnDoorTriggeredOnCommandEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByFirstAccessEvents:
                    callbackClient.OnDoorUnblockedByFirstAccessEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByRemoteEvents:
                    callbackClient.OnDoorUnblockedByRemoteEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByTimeZoneEvents:
                    callbackClient.OnDoorUnblockedByTimeZoneEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedTriggerEvents:
                    callbackClient.OnDoorUnblockedTriggerEvents(ids);
                    return;
                case ENotificationType.DrvChannelWarningEvents:
                    callbackClient.OnDrvChannelWarningEvents(ids);
                    return;
                case ENotificationType.DuressEvents:
                    callbackClient.OnDuressEvents(ids);
                    return;
                case ENotificationType.DuressRestoredEvents:
                    callbackClient.OnDuressRestoredEvents(ids);
                    return;
                // The Dvr types split into alarm and info forms for channels, and alarm, info and
                // warning forms for devices. Each form has its own case and callback.
                case ENotificationType.DvrChannelAlarmEvents:
                    callbackClient.OnDvrChannelAlarmEvents(ids);
                    return;
                case ENotificationType.DvrChannelInfoEvents:
                    callbackClient.OnDvrChannelInfoEvents(ids);
                    return;
                case ENotificationType.DvrDeviceAlarmEvents:
                    callbackClient.OnDvrDeviceAlarmEvents(ids);
                    return;
                case ENotificationType.DvrDeviceInfoEvents:
                    callbackClient.OnDvrDeviceInfoEvents(ids);
                    return;
                case ENotificationType.DvrDeviceWarningEvents:
                    callbackClient.OnDvrDeviceWarningEvents(ids);
                    return;
                // Employees and EmployeesStatuses are separate collection types. A status
                // notification does not also raise the Employees callback.
                case ENotificationType.Employees:
                    callbackClient.OnEmployees(ids);
                    return;
                case ENotificationType.EmployeesStatuses:
                    callbackClient.OnEmployeesStatuses(ids);
                    return;
                case ENotificationType.EnterAreaEvents:
                    callbackClient.OnEnterAreaEvents(ids);
                    return;
                // Events is the most general name in the enum, yet it still calls only OnEvents.
                // Invoke neither forwards the specific event types to it nor forwards it to them.
                case ENotificationType.Events:
                    callbackClient.OnEvents(ids);
                    return;
                // ExitButtonEvents (the button pressed) goes to OnExitButtonEvents.
                case ENotificationType.ExitButtonEvents:
                    callbackClient.OnExitButtonEvents(ids);
                    return;
                case ENotificationType.ExpiredValidityPeriodEvents:
                    callbackClient.OnExpiredValidityPeriodEvents(ids);
                    return;
                // FilteringSettings, like ScoreboardCellsSettings further down, is a settings type
                // rather than an event. It still takes the same path with the same ids argument.
                case ENotificationType.FilteringSettings:
                    callbackClient.OnFilteringSettings(ids);
                    return;
                case ENotificationType.FireEvents:
                    callbackClient.OnFireEvents(ids);
                    return;
                case ENotificationType.FireRestoredEvents:
                    callbackClient.OnFireRestoredEvents(ids);
                    return;
                // GlobalLinkEvents, GlobalLinks and GlobalLinkStatuses share a prefix but are
                // three independent cases with three callbacks.
                case ENotificationType.GlobalLinkEvents:
                    callbackClient.OnGlobalLinkEvents(ids);
                    return;
                case ENotificationType.GlobalLinks:
                    callbackClient.OnGlobalLinks(ids);
                    return;
                case ENotificationType.GlobalLinkStatuses:
                    callbackClient.OnGlobalLinkStatuses(ids);
                    return;
                case ENotificationType.GroupCategories:
                    callbackClient.OnGroupCategories(ids);
                    return;
                // The Input types include break-line and short-circuit faults with matching
                // restored types, plus on, off, request-exit and a general InputRestoredEvents.
                // InputRestoredEvents is its own case and is not called for break-line or
                // short-circuit restorations.
                case ENotificationType.InputBreakLineEvents:
                    callbackClient.OnInputBreakLineEvents(ids);
                    return;
                case ENotificationType.InputBreakLineRestoredEvents:
                    callbackClient.OnInputBreakLineRestoredEvents(ids);
                    return;
                case ENotificationType.InputOffEvents:
                    callbackClient.OnInputOffEvents(ids);
                    return;
                case ENotificationType.InputOnEvents:
                    callbackClient.OnInputOnEvents(ids);
                    return;
                case ENotificationType.InputRequestExitEvents:
                    callbackClient.OnInputRequestExitEvents(ids);
                    return;
                case ENotificationType.InputRestoredEvents:
                    callbackClient.OnInputRestoredEvents(ids);
                    return;
                case ENotificationType.InputShortCircuitEvents:
                    callbackClient.OnInputShortCircuitEvents(ids);
                    return;
                case ENotificationType.InputShortCircuitRestoredEvents:
                    callbackClient.OnInputShortCircuitRestoredEvents(ids);
                    return;
                // The Invalid types (access level, code, identification mode, time zone) each
                // reach their own callback. None of them also reaches ViolationEvents or
                // WarningEvents.
                case ENotificationType.InvalidAccessLevelEvents:
                    callbackClient.OnInvalidAccessLevelEvents(ids);
                    return;
                case ENotificationType.InvalidCodeEvents:
                    callbackClient.OnInvalidCodeEvents(ids);
                    return;
                case ENotificationType.InvalidIdentificationModeEvents:
                    callbackClient.OnInvalidIdentificationModeEvents(ids);
                    return;
                case ENotificationType.InvalidTimeZoneEvents:
                    callbackClient.OnInvalidTimeZoneEvents(ids);
                    return;
                case ENotificationType.LockRecords:
                    callbackClient.OnLockRecords(ids);
                    return;
                case ENotificationType.LogicalTimeZones:
                    callbackClient.OnLogicalTimeZones(ids);
                    return;
                case ENotificationType.ModeGatewayViolationEvents:
                    callbackClient.OnModeGatewayViolationEvents(ids);
                    return;
                case ENotificationType.MulticardCategories:
                    callbackClient.OnMulticardCategories(ids);
                    return;
                // The operation lifecycle types (started, completed, failed, canceled) are
                // forwarded as they arrive. Invoke does not check that a started notification came
                // before a completed one.
                case ENotificationType.OperationCanceledEvents:
                    callbackClient.OnOperationCanceledEvents(ids);
                    return;
                case ENotificationType.OperationCompletedEvents:
                    callbackClient.OnOperationCompletedEvents(ids);
                    return;
                case ENotificationType.OperationFailedEvents:
                    callbackClient.OnOperationFailedEvents(ids);
                    return;
                case ENotificationType.OperationsForService:
                    callbackClient.OnOperationsForService(ids);
                    return;
                case ENotificationType.OperationsForUI:
                    callbackClient.OnOperationsForUI(ids);
                    return;
                case ENotificationType.OperationStartedEvents:
                    callbackClient.OnOperationStartedEvents(ids);
                    return;
                // OperatorPatrol types, the plain Patrol types below, and the
                // ViolationOperatorPatrol and ViolationPatrol types near the end make up eight
                // distinct types with eight callbacks. None of them is merged with another.
                case ENotificationType.OperatorEvents:
                    callbackClient.OnOperatorEvents(ids);
                    return;
                case ENotificationType.OperatorPatrolClosedEvents:
                    callbackClient.OnOperatorPatrolClosedEvents(ids);
                    return;
                case ENotificationType.OperatorPatrolStartedEvents:
                    callbackClient.OnOperatorPatrolStartedEvents(ids);
                    return;
                // Outputs is a collection type, while OutputTurnOffEvents and OutputTurnOnEvents
                // are events. All three are dispatched the same way.
                case ENotificationType.Outputs:
                    callbackClient.OnOutputs(ids);
                    return;
                case ENotificationType.OutputTurnOffEvents:
                    callbackClient.OnOutputTurnOffEvents(ids);
                    return;
                case ENotificationType.OutputTurnOnEvents:
                    callbackClient.OnOutputTurnOnEvents(ids);
                    return;
                case ENotificationType.PatrolClosedEvents:
                    callbackClient.OnPatrolClosedEvents(ids);
                    return;
                case ENotificationType.PatrolStartedEvents:
                    callbackClient.OnPatrolStartedEvents(ids);
                    return;
                // PluginsOfSystem and PluginsOfSystemForService are separate cases. The service
                // form never calls the plain callback, and the plain form never calls the service
                // one.
                case ENotificationType.PluginsOfSystem:
                    callbackClient.OnPluginsOfSystem(ids);
                    return;
                case ENotificationType.PluginsOfSystemForService:
                    callbackClient.OnPluginsOfSystemForService(ids);
                    return;
                case ENotificationType.Posts:
                    callbackClient.OnPosts(ids);
                    return;
                // PowerSupplyOffEvents pairs with PowerSupplyRestoredEvents rather than with an On
                // type. Both are forwarded without any check that one came before the other.
                case ENotificationType.PowerSupplyOffEvents:
                    callbackClient.OnPowerSupplyOffEvents(ids);
                    return;
                case ENotificationType.PowerSupplyRestoredEvents:
                    callbackClient.OnPowerSupplyRestoredEvents(ids);
                    return;
                case ENotificationType.ReadingDelayEvents:
                    callbackClient.OnReadingDelayEvents(ids);
                    return;
                // ReadyDeviceEvents (a device initialized) is routed to OnReadyDeviceEvents.
                case ENotificationType.ReadyDeviceEvents:
                    callbackClient.OnReadyDeviceEvents(ids);
                    return;
                // RegistrationPoints, ReportsPlugins and ReportTemplates are collection types
                // forwarded with the ids exactly as received.
                case ENotificationType.RegistrationPoints:
                    callbackClient.OnRegistrationPoints(ids);
                    return;
                case ENotificationType.ReportsPlugins:
                    callbackClient.OnReportsPlugins(ids);
                    return;
                case ENotificationType.ReportTemplates:
                    callbackClient.OnReportTemplates(ids);
                    return;
                case ENotificationType.ResetEvents:
                    callbackClient.OnResetEvents(ids);
                    return;
                case ENotificationType.RestoreEnterEvents:
                    callbackClient.OnRestoreEnterEvents(ids);
                    return;
                case ENotificationType.RoutePoints:
                    callbackClient.OnRoutePoints(ids);
                    return;
                // Routes, RoutesSchedules and RoutesWithBeginTime, like the DailyRoutes pair
                // earlier, are separate types with separate callbacks. The shared prefix plays no
                // part in dispatch.
                case ENotificationType.Routes:
                    callbackClient.OnRoutes(ids);
                    return;
                case ENotificationType.RoutesSchedules:
                    callbackClient.OnRoutesSchedules(ids);
                    return;
                case ENotificationType.RoutesWithBeginTime:
                    callbackClient.OnRoutesWithBeginTime(ids);
                    return;
                // RunExeFailedEvents and RunExeSuccessEvents split one outcome into two types.
                // Invoke forwards either one without looking at the ids.
                case ENotificationType.RunExeFailedEvents:
                    callbackClient.OnRunExeFailedEvents(ids);
                    return;
                case ENotificationType.RunExeSuccessEvents:
                    callbackClient.OnRunExeSuccessEvents(ids);
                    return;
                case ENotificationType.SabotageEvents:
                    callbackClient.OnSabotageEvents(ids);
                    return;
                case ENotificationType.SabotageRestoredEvents:
                    callbackClient.OnSabotageRestoredEvents(ids);
                    return;
                case ENotificationType.Schedules:
                    callbackClient.OnSchedules(ids);
                    return;
                case ENotificationType.ScoreboardCellsSettings:
                    callbackClient.OnScoreboardCellsSettings(ids);
                    return;
                case ENotificationType.ServiceInfoEvents:
                    callbackClient.OnServiceInfoEvents(ids);
                    return;
                case ENotificationType.Services:
                    callbackClient.OnServices(ids);
                    return;
                case ENotificationType.ServiceStatuses:
                    callbackClient.OnServiceStatuses(ids);
                    return;
                case ENotificationType.Shifts:
                    callbackClient.OnShifts(ids);
                    return;
                case ENotificationType.StartDeviceEvents:
                    callbackClient.OnStartDeviceEvents(ids);
                    return;
                // SystemObjectStatuses and Systems are unrelated cases despite their shared
                // prefix.
                case ENotificationType.SystemObjectStatuses:
                    callbackClient.OnSystemObjectStatuses(ids);
                    return;
                case ENotificationType.Systems:
                    callbackClient.OnSystems(ids);
                    return;
                case ENotificationType.TimexImages:
                    callbackClient.OnTimexImages(ids);
                    return;
                case ENotificationType.TimexOperators:
                    callbackClient.OnTimexOperators(ids);
                    return;
                case ENotificationType.TriggerEnterEvents:
                    callbackClient.OnTriggerEnterEvents(ids);
                    return;
                case ENotificationType.TriggerLinkageEvents:
                    callbackClient.OnTriggerLinkageEvents(ids);
                    return;
                case ENotificationType.TroubleEvents:
                    callbackClient.OnTroubleEvents(ids);
                    return;
                case ENotificationType.TroubleRestoredEvents:
                    callbackClient.OnTroubleRestoredEvents(ids);
                    return;
                // UnBypassEvents is the counterpart of BypassEvents earlier. C# names are
                // case-sensitive, so this label and OnUnBypassEvents must keep the capital B
                // exactly as written.
                case ENotificationType.UnBypassEvents:
                    callbackClient.OnUnBypassEvents(ids);
                    return;
                case ENotificationType.UnknownCardFormatEvents:
                    callbackClient.OnUnknownCardFormatEvents(ids);
                    return;
                // UnknownCardFormatEvents and UnknownIdentifierEvents are separate types, each
                // with its own callback.
                case ENotificationType.UnknownIdentifierEvents:
                    callbackClient.OnUnknownIdentifierEvents(ids);
                    return;
                case ENotificationType.VideoRecordingEvents:
                    callbackClient.OnVideoRecordingEvents(ids);
                    return;
                case ENotificationType.ViolationEvents:
                    callbackClient.OnViolationEvents(ids);
                    return;
                // ViolationGuardRouteEvents joins the violation types. Like the patrol violations
                // after it, it calls only its own callback and never the general
                // OnViolationEvents.
                case ENotificationType.ViolationGuardRouteEvents:
                    callbackClient.OnViolationGuardRouteEvents(ids);
                    return;
                case ENotificationType.ViolationOperatorPatrolClosedEvents:
                    callbackClient.OnViolationOperatorPatrolClosedEvents(ids);
                    return;
                case ENotificationType.ViolationOperatorPatrolStartedEvents:
                    callbackClient.OnViolationOperatorPatrolStartedEvents(ids);
                    return;
                case ENotificationType.ViolationPatrolClosedEvents:
                    callbackClient.OnViolationPatrolClosedEvents(ids);
                    return;
                case ENotificationType.ViolationPatrolStartedEvents:
                    callbackClient.OnViolationPatrolStartedEvents(ids);
                    return;
                case ENotificationType.ViolationRestoredEvents:
                    callbackClient.OnViolationRestoredEvents(ids);
                    return;
                case ENotificationType.WarningEvents:
                    callbackClient.OnWarningEvents(ids);
                    return;
                case ENotificationType.WarningRestoredEvents:
                    callbackClient.OnWarningRestoredEvents(ids);
                    return;
                case ENotificationType.WorkingAreas:
                    callbackClient.OnWorkingAreas(ids);
                    return;
                case ENotificationType.Workstations:
                    callbackClient.OnWorkstations(ids);
                    return;
                case ENotificationType.WorktimeEvents:
                    callbackClient.OnWorktimeEvents(ids);
                    return;
                case ENotificationType.WrongCardCodeRuleEvents:
                    callbackClient.OnWrongCardCodeRuleEvents(ids);
                    return;
                // ZppViolationEvents is the last handled type. It does not also call
                // OnViolationEvents.
                case ENotificationType.ZppViolationEvents:
                    callbackClient.OnZppViolationEvents(ids);
                    return;
                // Any type with no case here, including one added to the enum later without a
                // matching case, throws instead of being dropped silently; the exception's message
                // is the literal "type".
                default:
                    // The exception is thrown before any proxy method is called, so for an
                    // unhandled type the client receives nothing. A caller that does not catch it
                    // has its own work interrupted at this point. An integer cast to
                    // ENotificationType that names no member also lands here.
                    throw new ArgumentException("type");
            }
        }
    }
}
