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
                case ENotificationType.AccessGrantedDoorStayClosed:
                    callbackClient.OnAccessGrantedDoorStayClosedEvents(ids);
                    return;
                case ENotificationType.AccessGrantedEmergencyCode:
                    callbackClient.OnAccessGrantedEmergencyCodeEvents(ids);
                    return;
                case ENotificationType.AccessGrantedEnterOk:
                    callbackClient.OnAccessGrantedEnterOkEvents(ids);
                    return;
                case ENotificationType.AccessGranted:
                    callbackClient.OnAccessGrantedEvents(ids);
                    return;
                case ENotificationType.AccessGrantedMultiCard:
                    callbackClient.OnAccessGrantedMultiCardEvents(ids);
                    return;
                case ENotificationType.AccessLevels:
                    callbackClient.OnAccessLevels(ids);
                    return;
                case ENotificationType.AccessPoints:
                    callbackClient.OnAccessPoints(ids);
                    return;
                case ENotificationType.AccessPointsStatuses:
                    callbackClient.OnAccessPointsStatuses(ids);
                    return;
                case ENotificationType.AccessUnderDuress:
                    callbackClient.OnAccessUnderDuressEvents(ids);
                    return;
                case ENotificationType.Adjustments:
                    callbackClient.OnAdjustments(ids);
                    return;
                case ENotificationType.AdjustmentTypes:
                    callbackClient.OnAdjustmentTypes(ids);
                    return;
                case ENotificationType.Areas:
                    callbackClient.OnAreas(ids);
                    return;
                // Arm types do not follow the name-to-method pattern: ArmAccepted goes to
                // OnArmEvents and ArmNotAccepted goes to OnArmFailedEvents.
                case ENotificationType.ArmAccepted:
                    callbackClient.OnArmEvents(ids);
                    return;
                case ENotificationType.ArmNotAccepted:
                    callbackClient.OnArmFailedEvents(ids);
                    return;
                case ENotificationType.Attack:
                    callbackClient.OnAttackEvents(ids);
                    return;
                case ENotificationType.AttackRestored:
                    callbackClient.OnAttackRestoredEvents(ids);
                    return;
                // Audit login and logout types drop the "User" part of the type name in the
                // callback name (OnAuditLogInEvents, OnAuditLogOutEvents).
                case ENotificationType.AuditUserLoggedIn:
                    callbackClient.OnAuditLogInEvents(ids);
                    return;
                case ENotificationType.AuditUserLoggedOut:
                    callbackClient.OnAuditLogOutEvents(ids);
                    return;
                case ENotificationType.AuditObjectChanged:
                    callbackClient.OnAuditObjectChangedEvents(ids);
                    return;
                case ENotificationType.AuditObjectCreated:
                    callbackClient.OnAuditObjectCreatedEvents(ids);
                    return;
                case ENotificationType.AuditObjectDeleted:
                    callbackClient.OnAuditObjectDeletedEvents(ids);
                    return;
                case ENotificationType.BaseCheckPoints:
                    callbackClient.OnBaseCheckPoints(ids);
                    return;
                case ENotificationType.BasePluginGlobalLinks:
                    callbackClient.OnBasePluginGlobalLinks(ids);
                    return;
                case ENotificationType.BreakingDevice:
                    callbackClient.OnBreakingDeviceEvents(ids);
                    return;
                case ENotificationType.Burglary:
                    callbackClient.OnBurglaryEvents(ids);
                    return;
                // The enum member is spelled BurgleryRestored while the callback is
                // OnBurglaryRestoredEvents; both names must stay as they are to match the enum and
                // the generated client.
                case ENotificationType.BurgleryRestored:
                    callbackClient.OnBurglaryRestoredEvents(ids);
                    return;
                case ENotificationType.Bypass:
                    callbackClient.OnBypassEvents(ids);
                    return;
                // CheckPoints goes to OnCheckPointEvents, not an OnCheckPoints method, unlike
                // BaseCheckPoints just above.
                case ENotificationType.CheckPoints:
                    callbackClient.OnCheckPointEvents(ids);
                    return;
                case ENotificationType.ConnectionLost:
                    callbackClient.OnConnectionLostEvents(ids);
                    return;
                case ENotificationType.ConnectionRestored:
                    callbackClient.OnConnectionRestoredEvents(ids);
                    return;
                case ENotificationType.DailyRoutes:
                    callbackClient.OnDailyRoutes(ids);
                    return;
                case ENotificationType.DailyRoutesWithIndexes:
                    callbackClient.OnDailyRoutesWithIndexes(ids);
                    return;
                case ENotificationType.Departments:
                    callbackClient.OnDepartments(ids);
                    return;
                case ENotificationType.DeviceConnected:
                    callbackClient.OnDeviceConnectedEvents(ids);
                    return;
                case ENotificationType.DeviceDisconnected:
                    callbackClient.OnDeviceDisconnectedEvents(ids);
                    return;
                case ENotificationType.DeviceFirmwares:
                    callbackClient.OnDeviceFirmwares(ids);
                    return;
                case ENotificationType.DeviceRebooted:
                    callbackClient.OnDeviceRebootedEvents(ids);
                    return;
                case ENotificationType.DevicesForService:
                    callbackClient.OnDevicesForService(ids);
                    return;
                // The enum uses "Ui" while the client method uses "UI"; the same holds for
                // OperationsForUi below.
                case ENotificationType.DevicesForUi:
                    callbackClient.OnDevicesForUI(ids);
                    return;
                case ENotificationType.DevicesStatuses:
                    callbackClient.OnDevicesStatuses(ids);
                    return;
                case ENotificationType.DirectedAreas:
                    callbackClient.OnDirectedAreas(ids);
                    return;
                case ENotificationType.Disarm:
                    callbackClient.OnDisarmEvents(ids);
                    return;
                case ENotificationType.DoorBlockedByRemote:
                    callbackClient.OnDoorBlockedByRemoteEvents(ids);
                    return;
                case ENotificationType.DoorBlockedByTimeZone:
                    callbackClient.OnDoorBlockedByTimeZoneEvents(ids);
                    return;
                case ENotificationType.DoorBlockedTrigger:
                    callbackClient.OnDoorBlockedTriggerEvents(ids);
                    return;
                case ENotificationType.DoorBreakOff:
                    callbackClient.OnDoorBreakOffEvents(ids);
                    return;
                case ENotificationType.DoorBreakOn:
                    callbackClient.OnDoorBreakOnEvents(ids);
                    return;
                case ENotificationType.DoorClosed:
                    callbackClient.OnDoorClosedEvents(ids);
                    return;
                case ENotificationType.DoorClosedOnCommand:
                    callbackClient.OnDoorClosedOnCommandEvents(ids);
                    return;
                case ENotificationType.DoorDeactivated:
                    callbackClient.OnDoorDeactivatedEvents(ids);
                    return;
                case ENotificationType.DoorDeactivatedExitButton:
                    callbackClient.OnDoorDeactivatedExitButtonEvents(ids);
                    return;
                case ENotificationType.DoorOpenedByOperator:
                    callbackClient.OnDoorOpenedByOperatorEvents(ids);
                    return;
                case ENotificationType.DoorOpened:
                    callbackClient.OnDoorOpenedEvents(ids);
                    return;
                case ENotificationType.DoorOpenedTooLong:
                    callbackClient.OnDoorOpenedTooLongEvents(ids);
                    return;
                case ENotificationType.DoorOpenedTooLongOff:
                    callbackClient.OnDoorOpenedTooLongOffEvents(ids);
                    return;
                case ENotificationType.DoorOpenedTooLongOn:
                    callbackClient.OnDoorOpenedTooLongOnEvents(ids);
                    return;
                case ENotificationType.DoorOpenedUnexpectedly:
                    callbackClient.OnDoorOpenedUnexpectedlyEvents(ids);
                    return;
                case ENotificationType.DoorTriggeredOnCommand:
                    callbackClient.OnDoorTriggeredOnCommandEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByFirstAccess:
                    callbackClient.OnDoorUnblockedByFirstAccessEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByRemote:
                    callbackClient.OnDoorUnblockedByRemoteEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedByTimeZone:
                    callbackClient.OnDoorUnblockedByTimeZoneEvents(ids);
                    return;
                case ENotificationType.DoorUnblockedTrigger:
                    callbackClient.OnDoorUnblockedTriggerEvents(ids);
                    return;
                case ENotificationType.DrvChannelWarning:
                    callbackClient.OnDrvChannelWarningEvents(ids);
                    return;
                case ENotificationType.Duress:
                    callbackClient.OnDuressEvents(ids);
                    return;
                case ENotificationType.DuressRestored:
                    callbackClient.OnDuressRestoredEvents(ids);
                    return;
                case ENotificationType.DvrChannelAlarm:
                    callbackClient.OnDvrChannelAlarmEvents(ids);
                    return;
                case ENotificationType.DvrChannelInfo:
                    callbackClient.OnDvrChannelInfoEvents(ids);
                    return;
                case ENotificationType.DvrDeviceAlarm:
                    callbackClient.OnDvrDeviceAlarmEvents(ids);
                    return;
                case ENotificationType.DvrDeviceInfo:
                    callbackClient.OnDvrDeviceInfoEvents(ids);
                    return;
                case ENotificationType.DvrDeviceWarning:
                    callbackClient.OnDvrDeviceWarningEvents(ids);
                    return;
                case ENotificationType.Employees:
                    callbackClient.OnEmployees(ids);
                    return;
                case ENotificationType.EmployeesStatuses:
                    callbackClient.OnEmployeesStatuses(ids);
                    return;
                case ENotificationType.EnterArea:
                    callbackClient.OnEnterAreaEvents(ids);
                    return;
                case ENotificationType.Events:
                    callbackClient.OnEvents(ids);
                    return;
                // ExitButtonPressed goes to OnExitButtonEvents, not a method named after the full
                // type.
                case ENotificationType.ExitButtonPressed:
                    callbackClient.OnExitButtonEvents(ids);
                    return;
                case ENotificationType.ExpiredValidityPeriod:
                    callbackClient.OnExpiredValidityPeriodEvents(ids);
                    return;
                case ENotificationType.FilteringSettings:
                    callbackClient.OnFilteringSettings(ids);
                    return;
                case ENotificationType.Fire:
                    callbackClient.OnFireEvents(ids);
                    return;
                case ENotificationType.FireRestored:
                    callbackClient.OnFireRestoredEvents(ids);
                    return;
                case ENotificationType.GlobalLink:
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
                case ENotificationType.InputBreakLine:
                    callbackClient.OnInputBreakLineEvents(ids);
                    return;
                case ENotificationType.InputBreakLineRestored:
                    callbackClient.OnInputBreakLineRestoredEvents(ids);
                    return;
                case ENotificationType.InputOff:
                    callbackClient.OnInputOffEvents(ids);
                    return;
                case ENotificationType.InputOn:
                    callbackClient.OnInputOnEvents(ids);
                    return;
                case ENotificationType.InputRequestExit:
                    callbackClient.OnInputRequestExitEvents(ids);
                    return;
                case ENotificationType.InputRestored:
                    callbackClient.OnInputRestoredEvents(ids);
                    return;
                case ENotificationType.InputShortCircuit:
                    callbackClient.OnInputShortCircuitEvents(ids);
                    return;
                case ENotificationType.InputShortCircuitRestored:
                    callbackClient.OnInputShortCircuitRestoredEvents(ids);
                    return;
                case ENotificationType.InvalidAccessLevel:
                    callbackClient.OnInvalidAccessLevelEvents(ids);
                    return;
                case ENotificationType.InvalidCode:
                    callbackClient.OnInvalidCodeEvents(ids);
                    return;
                case ENotificationType.InvalidIdentificationMode:
                    callbackClient.OnInvalidIdentificationModeEvents(ids);
                    return;
                case ENotificationType.InvalidTimeZone:
                    callbackClient.OnInvalidTimeZoneEvents(ids);
                    return;
                case ENotificationType.LockRecords:
                    callbackClient.OnLockRecords(ids);
                    return;
                case ENotificationType.LogicalTimeZones:
                    callbackClient.OnLogicalTimeZones(ids);
                    return;
                case ENotificationType.ModeGatewayViolation:
                    callbackClient.OnModeGatewayViolationEvents(ids);
                    return;
                case ENotificationType.MulticardCategories:
                    callbackClient.OnMulticardCategories(ids);
                    return;
                case ENotificationType.OperationCanceled:
                    callbackClient.OnOperationCanceledEvents(ids);
                    return;
                case ENotificationType.OperationCompleted:
                    callbackClient.OnOperationCompletedEvents(ids);
                    return;
                case ENotificationType.OperationFailed:
                    callbackClient.OnOperationFailedEvents(ids);
                    return;
                case ENotificationType.OperationsForService:
                    callbackClient.OnOperationsForService(ids);
                    return;
                case ENotificationType.OperationsForUi:
                    callbackClient.OnOperationsForUI(ids);
                    return;
                case ENotificationType.OperationStarted:
                    callbackClient.OnOperationStartedEvents(ids);
                    return;
                case ENotificationType.Operator:
                    callbackClient.OnOperatorEvents(ids);
                    return;
                case ENotificationType.OperatorPatrolClosed:
                    callbackClient.OnOperatorPatrolClosedEvents(ids);
                    return;
                case ENotificationType.OperatorPatrolStarted:
                    callbackClient.OnOperatorPatrolStartedEvents(ids);
                    return;
                case ENotificationType.Outputs:
                    callbackClient.OnOutputs(ids);
                    return;
                case ENotificationType.OutputTurnOff:
                    callbackClient.OnOutputTurnOffEvents(ids);
                    return;
                case ENotificationType.OutputTurnOn:
                    callbackClient.OnOutputTurnOnEvents(ids);
                    return;
                case ENotificationType.PatrolClosed:
                    callbackClient.OnPatrolClosedEvents(ids);
                    return;
                case ENotificationType.PatrolStarted:
                    callbackClient.OnPatrolStartedEvents(ids);
                    return;
                case ENotificationType.PluginsOfSystem:
                    callbackClient.OnPluginsOfSystem(ids);
                    return;
                case ENotificationType.PluginsOfSystemForService:
                    callbackClient.OnPluginsOfSystemForService(ids);
                    return;
                case ENotificationType.Posts:
                    callbackClient.OnPosts(ids);
                    return;
                case ENotificationType.PowerSupplyOff:
                    callbackClient.OnPowerSupplyOffEvents(ids);
                    return;
                case ENotificationType.PowerSupplyRestored:
                    callbackClient.OnPowerSupplyRestoredEvents(ids);
                    return;
                case ENotificationType.ReadingDelay:
                    callbackClient.OnReadingDelayEvents(ids);
                    return;
                // DeviceInitialized is routed to OnReadyDeviceEvents; the names differ, so search
                // by the case label rather than the method name when tracing this event.
                case ENotificationType.DeviceInitialized:
                    callbackClient.OnReadyDeviceEvents(ids);
                    return;
                case ENotificationType.RegistrationPoints:
                    callbackClient.OnRegistrationPoints(ids);
                    return;
                case ENotificationType.ReportsPlugins:
                    callbackClient.OnReportsPlugins(ids);
                    return;
                case ENotificationType.ReportTemplates:
                    callbackClient.OnReportTemplates(ids);
                    return;
                case ENotificationType.Reset:
                    callbackClient.OnResetEvents(ids);
                    return;
                case ENotificationType.RestoreEnter:
                    callbackClient.OnRestoreEnterEvents(ids);
                    return;
                case ENotificationType.RoutePoints:
                    callbackClient.OnRoutePoints(ids);
                    return;
                case ENotificationType.Routes:
                    callbackClient.OnRoutes(ids);
                    return;
                case ENotificationType.RoutesSchedules:
                    callbackClient.OnRoutesSchedules(ids);
                    return;
                case ENotificationType.RoutesWithBeginTime:
                    callbackClient.OnRoutesWithBeginTime(ids);
                    return;
                case ENotificationType.RunExeFailed:
                    callbackClient.OnRunExeFailedEvents(ids);
                    return;
                case ENotificationType.RunExeSuccess:
                    callbackClient.OnRunExeSuccessEvents(ids);
                    return;
                case ENotificationType.Sabotage:
                    callbackClient.OnSabotageEvents(ids);
                    return;
                case ENotificationType.SabotageRestored:
                    callbackClient.OnSabotageRestoredEvents(ids);
                    return;
                case ENotificationType.Schedules:
                    callbackClient.OnSchedules(ids);
                    return;
                case ENotificationType.ScoreboardCellsSettings:
                    callbackClient.OnScoreboardCellsSettings(ids);
                    return;
                case ENotificationType.ServiceInfo:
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
                case ENotificationType.StartDevice:
                    callbackClient.OnStartDeviceEvents(ids);
                    return;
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
                case ENotificationType.TriggerEnter:
                    callbackClient.OnTriggerEnterEvents(ids);
                    return;
                case ENotificationType.TriggerLinkage:
                    callbackClient.OnTriggerLinkageEvents(ids);
                    return;
                case ENotificationType.Trouble:
                    callbackClient.OnTroubleEvents(ids);
                    return;
                case ENotificationType.TroubleRestored:
                    callbackClient.OnTroubleRestoredEvents(ids);
                    return;
                case ENotificationType.UnBypass:
                    callbackClient.OnUnBypassEvents(ids);
                    return;
                case ENotificationType.UnknownCardFormat:
                    callbackClient.OnUnknownCardFormatEvents(ids);
                    return;
                case ENotificationType.UnknownIdentifier:
                    callbackClient.OnUnknownIdentifierEvents(ids);
                    return;
                case ENotificationType.VideoRecording:
                    callbackClient.OnVideoRecordingEvents(ids);
                    return;
                case ENotificationType.Violation:
                    callbackClient.OnViolationEvents(ids);
                    return;
                case ENotificationType.ViolationGuardRoute:
                    callbackClient.OnViolationGuardRouteEvents(ids);
                    return;
                case ENotificationType.ViolationOperatorPatrolClosed:
                    callbackClient.OnViolationOperatorPatrolClosedEvents(ids);
                    return;
                case ENotificationType.ViolationOperatorPatrolStarted:
                    callbackClient.OnViolationOperatorPatrolStartedEvents(ids);
                    return;
                case ENotificationType.ViolationPatrolClosed:
                    callbackClient.OnViolationPatrolClosedEvents(ids);
                    return;
                case ENotificationType.ViolationPatrolStarted:
                    callbackClient.OnViolationPatrolStartedEvents(ids);
                    return;
                case ENotificationType.ViolationRestored:
                    callbackClient.OnViolationRestoredEvents(ids);
                    return;
                case ENotificationType.Warning:
                    callbackClient.OnWarningEvents(ids);
                    return;
                case ENotificationType.WarningRestored:
                    callbackClient.OnWarningRestoredEvents(ids);
                    return;
                case ENotificationType.WorkingAreas:
                    callbackClient.OnWorkingAreas(ids);
                    return;
                case ENotificationType.Workstations:
                    callbackClient.OnWorkstations(ids);
                    return;
                case ENotificationType.Worktime:
                    callbackClient.OnWorktimeEvents(ids);
                    return;
                case ENotificationType.WrongCardCodeRule:
                    callbackClient.OnWrongCardCodeRuleEvents(ids);
                    return;
                case ENotificationType.ZppViolation:
                    callbackClient.OnZppViolationEvents(ids);
                    return;
                // Any type with no case here, including one added to the enum later without a
                // matching case, throws instead of being dropped silently; the exception's message
                // is the literal "type".
                default:
                    throw new ArgumentException("type");
            }
        }
    }
}
