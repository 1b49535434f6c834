/*
 * Each member names an operation on external system objects that a rule can queue. The service
 * manager's Get parses the requested type string into a member by its name, so a member's name is
 * the key a caller passes.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations
{
    /// <summary>
    /// The operations on external system objects a rule can queue; Static maps each to its OperationTypeXPO type.
    /// </summary>
    internal enum EOperationType
    {
        /// <summary>
        /// The arm modes are four separate members, one per mode number, rather than one member
        /// with a mode parameter.
        /// </summary>
        OperationArmInMode0,
        OperationArmInMode1,
        OperationArmInMode2,
        OperationArmInMode3,
        OperationDisarm,
        OperationClearAlarm,
        OperationBypass,
        OperationUnBypass,
        OperationCollectEvents,
        OperationTurnOnOutput,
        OperationTurnOffOutput,
        OperationSyncTime,
        OperationRecord,
        OperationStopRecord,
        OperationRecordInTimeLapse,
        OperationImportData,
        OperationImpulse,
        OperationOpenDoor,
        OperationCloseDoor,
        OperationUnblockDoor,
        OperationBlockDoor,
        OperationEraseAllData,
        OperationReboot,
        OperationReconfigure,
        OperationSynchronizeConfiguration,
        OperationActivate,
        OperationDeactivate
    }
}
