/*
 * Maps each EOperationType to a ServiceOperationsPlugin that carries the OperationTypeXPO.ETypes
 * value of the same name, paired with the creator that turns selected sources into controller
 * operations. Device-wide commands such as restart, time sync and data transfer use
 * DeviceOperationsCreator. Door commands and ClearAlarmOperation use
 * PunktiDostupaOperationsCreator, and the three output commands use OutputOperationsCreator. The
 * manager reaches CreateByEnum through CreateByType, which this class inherits rather than
 * declares.
 */
using TallaRen.Timex.GlobalLinksPlugin.Common;
using TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.OperationsCreators;
using TallaRen.Timex.Shared.XPO.Operation;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TallaRen.Timex.GlobalLinksPlugin.DeviceOperations.Service
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    internal sealed class ServiceOperationsFactory : BasePluginFactory<EOperationType, ServiceOperationsPlugin>
    {
        /// <summary>
        /// Each call builds a new creator, so two plugins never share a creator instance. Any
        /// EOperationType value without a case below throws ArgumentException.
        /// </summary>
        protected override ServiceOperationsPlugin CreateByEnum(EOperationType type)
        {
            switch (type)
            {
                // The eight device-wide cases, down to UploadDataOperation, all address terminals
                // found through DeviceOperationsCreator and send no parameter string.
                case EOperationType.ApplyTerminalSettingsOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.ApplyTerminalSettingsOperation,
                        new DeviceOperationsCreator());
                case EOperationType.FlushAllDataOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.FlushAllDataOperation,
                        new DeviceOperationsCreator());
                case EOperationType.GetDataOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.GetDataOperation,
                        new DeviceOperationsCreator());
                case EOperationType.RemoveAdminsOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.RemoveAdminsOperation,
                        new DeviceOperationsCreator());
                case EOperationType.RestartOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.RestartOperation,
                        new DeviceOperationsCreator());
                case EOperationType.ShutdownOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.ShutdownOperation,
                        new DeviceOperationsCreator());
                case EOperationType.SyncTimeOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.SyncTimeOperation,
                        new DeviceOperationsCreator());
                case EOperationType.UploadDataOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.UploadDataOperation,
                        new DeviceOperationsCreator());
                // Door commands address access points, with the point's Oid sent as the parameter.
                case EOperationType.CloseDoorOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.CloseDoorOperation,
                        new PunktiDostupaOperationsCreator());
                case EOperationType.OpenDoorOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.OpenDoorOperation,
                        new PunktiDostupaOperationsCreator());
                case EOperationType.UnblockDoorOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.UnblockDoorOperation,
                        new PunktiDostupaOperationsCreator());
                // Output commands: OutputOperationsCreator sends the output's Index, except for
                // ImpulseOutputOperation, which sends the Oid.
                case EOperationType.TurnOnOutputOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.TurnOnOutputOperation,
                        new OutputOperationsCreator());
                case EOperationType.TurnOffOutputOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.TurnOffOutputOperation,
                        new OutputOperationsCreator());
                case EOperationType.ImpulseOutputOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.ImpulseOutputOperation,
                        new OutputOperationsCreator());
                // ClearAlarmOperation is grouped with the door commands, so it is queued once per
                // selected access point rather than once per device.
                case EOperationType.ClearAlarmOperation:
                    return new ServiceOperationsPlugin(OperationTypeXPO.ETypes.ClearAlarmOperation,
                        new PunktiDostupaOperationsCreator());
                default:
                    throw new ArgumentException();
            }
        }
    }
}
