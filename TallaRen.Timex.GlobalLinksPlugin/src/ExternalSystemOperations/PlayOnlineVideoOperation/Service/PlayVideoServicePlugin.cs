using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.Service;
using TallaRen.Timex.Shared.XPO.Operation;

namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.PlayOnlineVideoOperation.Service
{
    /// <summary>
    /// Queues, for each chosen camera and each chosen workstation, the operation that shows the camera's live
    /// video on that workstation: the camera is its source, the workstation's Oid its parameter.
    /// </summary>
    internal sealed class PlayVideoServicePlugin : IOperation, ISettings
    {
        private readonly TimexUnitOfWork unitOfWork;
        private PlayVideoOperationSettings settings = new PlayVideoOperationSettings();

        public PlayVideoServicePlugin(TimexUnitOfWork uow)
        {
            this.unitOfWork = uow;
        }

        internal event Action Executed;

        public void SetSettings(string settings)
        {
            this.settings = JsonConvert.DeserializeObject<PlayVideoOperationSettings>(settings);
        }

        /// <summary>
        /// Workstations and cameras deleted since, and cameras that cannot play online video, are skipped.
        /// </summary>
        public void Execute(DateTime timeUTC, string id, IReadOnlyList<string> resultsData, Guid activationIdentity)
        {
            const OperationTypeXPO.ETypes type = OperationTypeXPO.ETypes.OperationPlayOnlineVideo;
            var workstations = this.unitOfWork.ControllerRabochieStancii.Collection
                .Where(item => this.settings.Workstations.Contains(item.Oid)).ToList();
            var cameras = this.unitOfWork.ControllerExternalSystemObjects.Collection
                .Where(item => this.settings.Cameras.ExternalSystemOids.Contains(item.Oid)
                               && item.SupportedCommands.Any(command => command.Type == type))
                .ToList();
            cameras.ForEach(camera => workstations.ForEach(workstation =>
                this.unitOfWork.ControllerOperations.Create(type, camera, null, workstation.Oid.ToString(CultureInfo.InvariantCulture))));
            this.Executed?.Invoke();
        }
    }
}
