using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Common.Controllers;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.Attributes;
using TallaRen.Timex.SDK.ExternalSystem.InteractionInterfaces;
using TallaRen.Timex.SDK.ExternalSystem.Interfaces;
using TallaRen.Timex.Shared.XPO;
using TallaRen.Timex.Shared.XPO.ExternalSystems;
using ETypes = TallaRen.Timex.Shared.XPO.Operation.OperationTypeXPO.ETypes;

namespace PluginHost
{
    /// <summary>
    /// The host's container over one element of the data model (ExternalSystemObjectXPO). The
    /// element reads the settings the user gave (UISharedSettings); what it holds after a job is
    /// what the service has (ServiceSharedSettings), and the model compares the two.
    /// </summary>
    internal sealed class ElementContainer : IElementContainer
    {
        /// <summary>
        /// The operations on external system objects that an element supports by each interaction
        /// interface it implements.
        /// </summary>
        private static readonly Dictionary<Type, ETypes[]> Operations = new Dictionary<Type, ETypes[]>
        {
            [typeof(IOpenDoor)] = new[] { ETypes.OperationOpenDoor },
            [typeof(ICloseDoor)] = new[] { ETypes.OperationCloseDoor },
            [typeof(IBlockDoor)] = new[] { ETypes.OperationBlockDoor },
            [typeof(IUnblockDoor)] = new[] { ETypes.OperationUnblockDoor },
            [typeof(IRestart)] = new[] { ETypes.OperationReboot },
            [typeof(ISynchronizeTime)] = new[] { ETypes.OperationSyncTime },
            [typeof(IRecord)] = new[] { ETypes.OperationRecord, ETypes.OperationStopRecord },
            [typeof(IRecordInTimeLapse)] = new[] { ETypes.OperationRecordInTimeLapse },
            [typeof(IPlayOnlineVideo)] = new[] { ETypes.OperationPlayOnlineVideo },
            [typeof(IImpulse)] = new[] { ETypes.OperationImpulse },
            [typeof(IActivate)] = new[] { ETypes.OperationActivate },
            [typeof(IDeactivate)] = new[] { ETypes.OperationDeactivate },
            [typeof(IActivateOutputs)] = new[] { ETypes.OperationTurnOnOutput, ETypes.OperationTurnOffOutput },
            [typeof(IClearAlarms)] = new[] { ETypes.OperationClearAlarm },
            [typeof(ICollectEvents)] = new[] { ETypes.OperationCollectEvents },
            [typeof(IImportData)] = new[] { ETypes.OperationImportData },
            [typeof(IReconfigure)] = new[] { ETypes.OperationReconfigure },
        };

        public ElementContainer(ExternalSystemObjectXPO xpo)
        {
            this.Xpo = xpo;
            this.Children = xpo.Children.Where(child => !child.IsDeleted).Select(child => new ElementContainer(child)).ToList();
        }

        public ExternalSystemObjectXPO Xpo { get; }

        public string Id => this.Xpo.ID;

        public string ElementId => this.Xpo.ElementId;

        public string Name => this.Xpo.Name;

        public EType Type => this.Xpo.Type;

        public IElement Element { get; set; }

        public string Settings => this.Xpo.UISharedSettings;

        /// <summary>
        /// The plugin's own state of the element, kept in the model's service settings record.
        /// </summary>
        public string ServiceSettings => this.Xpo.ServiceSettings?.Settings;

        public ESynchronizationStatus SynchronizationStatus => this.Xpo.SynchronizationStatus;

        public List<ElementContainer> Children { get; }

        IEnumerable<IElementContainer> IElementContainer.Children => this.Children;

        /// <summary>
        /// Keeps what the element holds now, as the service does after each job, with the
        /// operations it supports (which the rule engine's operations look for).
        /// </summary>
        public void TakeSettingsFromElement(OperationTypesController operationTypes)
        {
            if (this.Element == null)
                return;
            this.Xpo.ServiceSharedSettings = this.Element.GetSettings();
            (this.Xpo.ServiceSettings ?? (this.Xpo.ServiceSettings = new ExternalSystemObjectServiceSettings(this.Xpo.Session))).Settings = this.Element.GetServiceSettings();
            var supported = Operations.Where(item => item.Key.IsInstanceOfType(this.Element)).SelectMany(item => item.Value).ToList();
            this.Xpo.SupportedCommands.Where(item => !supported.Contains(item.Type)).ToList().ForEach(item => this.Xpo.SupportedCommands.Remove(item));
            supported.Where(type => this.Xpo.SupportedCommands.All(item => item.Type != type)).ToList()
                .ForEach(type => this.Xpo.SupportedCommands.Add(operationTypes.Find(type) ?? operationTypes.Create(type)));
        }
    }

    /// <summary>
    /// The data file: the data model's store (the XPO stand-in) kept in that file, so that a run
    /// sees what the runs before it stored. It holds the plugin's system (ExternalSystemPluginXPO
    /// with its connection settings and time zone) and the system's element tree.
    /// </summary>
    internal sealed class SystemStore : IDisposable
    {
        private readonly TimexUnitOfWork unitOfWork;

        public SystemStore(string path, ExternalSystemPluginAttribute plugin)
        {
            InMemoryDataStore.Default.Open(path);
            this.unitOfWork = new TimexUnitOfWork();
            this.System = new XPCollection<ExternalSystemPluginXPO>(this.unitOfWork).FirstOrDefault(item => item.PluginInfo?.PluginTypeIdentifier == plugin.Id)
                ?? new ExternalSystemPluginXPO(this.unitOfWork)
                {
                    PluginInfo = new XPCollection<ExternalSystemPluginInfoXPO>(this.unitOfWork).FirstOrDefault(item => item.PluginTypeIdentifier == plugin.Id)
                        ?? new ExternalSystemPluginInfoXPO(this.unitOfWork) { PluginTypeIdentifier = plugin.Id, Name = plugin.Name, ExternalSystemGroup = plugin.Group },
                };
            this.Root = this.System.Root == null ? null : new ElementContainer(this.System.Root);
        }

        public ExternalSystemPluginXPO System { get; }

        public ElementContainer Root { get; private set; }

        public OperationTypesController OperationTypes => this.unitOfWork.ControllerOperationTypes;

        /// <summary>
        /// The system's time zone, in which the plugins keep its times; the computer's while none is set.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get => this.System.TimeZone?.TimeZoneInfo ?? TimeZoneInfo.Local;
            set => this.System.TimeZone = new TimeZoneXPO(this.unitOfWork) { TimeZoneInfo = value };
        }

        /// <summary>
        /// Adds an element under the parent, or the system's root when there is no parent.
        /// </summary>
        public ElementContainer Add(ElementContainer parent, EType type, string name, string elementId, string settings)
        {
            var xpo = new ExternalSystemObjectXPO(this.unitOfWork)
            {
                Name = name,
                Type = type,
                ElementId = elementId,
                SynchronizationStatus = ESynchronizationStatus.Added,
                Plugin = this.System,
                Parent = parent?.Xpo,
            };
            if (settings != null)
                xpo.UISharedSettings = settings;
            var container = new ElementContainer(xpo);
            if (parent != null)
                parent.Children.Add(container);
            else
            {
                this.System.Root = xpo;
                this.System.PluginInfo.Type = type;
                this.Root = container;
            }
            return container;
        }

        public void Save()
        {
            this.unitOfWork.CommitChanges();
        }

        public void Dispose()
        {
            this.unitOfWork.Dispose();
        }
    }
}
