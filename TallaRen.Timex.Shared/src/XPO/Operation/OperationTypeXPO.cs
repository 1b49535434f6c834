/*
 * Stores one kind of operation as an enum value and links it many-to-many with the external system
 * objects, devices and scoreboard cells that offer it. Each collection here pairs with a
 * collection that carries the same association name on the other class.
 * Device1XPO.SupportedOperations and ScoreboardCellSettingsXPO.AvailableCommands are two such
 * partners, and Device1XPO.IsSupportOperation checks a device by comparing the Type of each linked
 * record.
 */
using DevExpress.Xpo;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using TallaRen.Timex.Shared.XPO.Source.Devices;

namespace TallaRen.Timex.Shared.XPO.Operation
{
    /// <summary>
    /// A kind of operation; external system objects and devices list the kinds they support.
    /// </summary>
    public sealed class OperationTypeXPO : XPObject
    {
        private ETypes type;

        public OperationTypeXPO(Session session) : base(session) { }

        public ETypes Type
        {
            get { return type; }
            // SetPropertyValue marks the record as changed so the session saves it; writing the
            // field directly would leave the new kind unsaved.
            set { SetPropertyValue(nameof(Type), ref type, value); }
        }

        /// <summary>
        /// XPO pairs the two sides of a link by this string, so it must match the attribute on the
        /// external system object's collection exactly.
        /// </summary>
        [Association("OperationType-ExternalSupportedObject")]
        public XPCollection<ExternalSystemObjectXPO> ExternalSupportedObjects
        {
            get { return GetCollection<ExternalSystemObjectXPO>(nameof(ExternalSupportedObjects)); }
        }

        /// <summary>
        /// Partner of Device1XPO.SupportedOperations; adding a device here also lists this kind on
        /// that device, and the reverse holds too.
        /// </summary>
        [Association("OperationType-Devices")]
        public XPCollection<Device1XPO> Devices
        {
            get { return GetCollection<Device1XPO>(nameof(Devices)); }
        }

        /// <summary>
        /// Partner of ScoreboardCellSettingsXPO.AvailableCommands; a cell's menu offers the kinds
        /// linked here.
        /// </summary>
        [Association("OperationType-ScoreboardCells")]
        public XPCollection<ScoreboardCellSettingsXPO> ScoreboardCells
        {
            get { return GetCollection<ScoreboardCellSettingsXPO>(nameof(ScoreboardCells)); }
        }

        /// <summary>
        /// The kinds of operations: the device operations, the operations of external system objects
        /// (Operation*) and the service's own ones.
        /// </summary>
        public enum ETypes
        {
            /// <summary>
            /// XPO stores the enum by its number, starting with None at 0, which is also the Type
            /// of a new record. A new kind must be added at the end, because inserting one earlier
            /// shifts the stored number of every later kind.
            /// </summary>
            None,
            Root,
            ApplyTerminalSettingsOperation,
            FlushAllDataOperation,
            GetDataOperation,
            RemoveAdminsOperation,
            RestartOperation,
            ShutdownOperation,
            SyncTimeOperation,
            UploadDataOperation,
            IncrementUploadDataOperation,
            OpenDoorOperation,
            CloseDoorOperation,
            UnblockDoorOperation,
            TurnOnOutputOperation,
            TurnOffOutputOperation,
            ImpulseOutputOperation,
            ClearAlarmOperation,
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
            OperationPlayOnlineVideo,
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
            OperationDeactivate,
            WakeUp,
            ImportData,
            UploadTempConfiguration,
            ExtSysReconfigure,
            NewCefKey,
            NewCefKeyTechNorm,
            UpdatePluginInformation
        }
    }
}
