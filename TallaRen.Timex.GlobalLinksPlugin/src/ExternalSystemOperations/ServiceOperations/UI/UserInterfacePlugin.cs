/*
 * Offers one operation type's settings as a user control and as a JSON string, both backed by a
 * PluginOperationProperties object. Init must run before SetSettings, GetControl or Dispose, since
 * they all read lazyControl. The first GetControl creates the control chosen by operation type,
 * its tree strategy and the forwarding of its OnSettingsChanged event. After that, SetSettings
 * passes each newly deserialized properties object to the control, and GetSettings serializes the
 * current one.
 */
namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    using TallaRen.Timex.Common.Others;
    using TallaRen.Timex.Common.Plugin;
    using TallaRen.Timex.SDK.GlobalLink;
    using TallaRen.Timex.SDK.GlobalLink.UI;
    using TallaRen.Timex.Shared.XPO.Operation;

    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Windows.Forms;

    internal sealed class UserInterfacePlugin : IPlugin, ISettings
    {
        private readonly OperationTypeXPO.ETypes operationType;

        private readonly TimexUnitOfWork uow;

        /// <summary>
        /// Ленивая ссылка на компонент интерфейса.
        /// </summary>
        private Lazy<IPluginControl> lazyControl;

        /// <summary>
        /// Created only along with the control; it forwards the control's OnSettingsChanged event.
        /// </summary>
        private IDisposable onSettingsChangedSubscription;

        /// <summary>
        /// Created only along with the control, and disposed by Dispose.
        /// </summary>
        private PluginTreeListStrategy pluginTreeListStrategy;

        /// <summary>
        /// Replaced by SetSettings; GetSettings serializes whichever object is current.
        /// </summary>
        private PluginOperationProperties properties;

        /// <summary>
        /// Starts empty and nothing in this class adds to it, so GetDescriptionData returns an
        /// empty list.
        /// </summary>
        private readonly List<ResultDataItemDescription> resultDataItemDescriptions = new List<ResultDataItemDescription>();

        public UserInterfacePlugin(TimexUnitOfWork unitOfWork, OperationTypeXPO.ETypes type)
        {
            this.operationType = type;
            // WakeUp starts with five seconds as its TimeSpan string, "00:00:05"; every other type
            // starts with null OperationSettings.
            this.properties = new PluginOperationProperties() { OperationSettings = type == OperationTypeXPO.ETypes.WakeUp ? TimeSpan.FromSeconds(5).ToString() : null };
            this.uow = unitOfWork;
        }

        public void SetSettings(string settings)
        {
            // If the control already exists, it gets the new object so that its checkbox edits go
            // into what GetSettings serializes.
            this.properties = JsonConvert.DeserializeObject<PluginOperationProperties>(settings);

            if (this.lazyControl.IsValueCreated)
            {
                this.lazyControl.Value.SetSettings(this.properties);
            }
        }

        public void Dispose()
        {
            // The strategy and subscription exist only if the control was created, hence the null
            // checks.
            this.pluginTreeListStrategy?.Dispose();
            this.onSettingsChangedSubscription?.Dispose();

            if (this.lazyControl.IsValueCreated)
            {
                this.lazyControl.Value.Dispose();
            }
        }

        /// <summary>
        ///     Получает компонент интерфейса плагина содержащий настройки выполнения операции.
        /// </summary>
        /// <returns>Возвращает объект Control</returns>
        public Control GetControl()
        {
            return this.lazyControl.Value as Control;
        }

        /// <summary>
        /// Получает настройки выполнения операции в плагине.
        /// </summary>
        /// <returns>Возвращает строку содержащую настройки.</returns>
        public string GetSettings()
        {
            return JsonConvert.SerializeObject(this.properties);
        }

        /// <summary>
        /// Получает доступные для операции данные результата операции.
        /// </summary>
        /// <returns>Возвращает список описания значений результата операции.</returns>
        public IEnumerable<ResultDataItemDescription> GetDescriptionData()
        {
            // Returns the list itself, not a copy.
            return this.resultDataItemDescriptions;
        }

        /// <summary> Arise in case plugin being cut to OperationService. </summary>
        public event Action OnSettingsChanged;

        public void Init()
        {
            // The factory runs at most once: it creates the control for the operation type, builds
            // the strategy, initializes the control, which wires its tree subscriptions, then
            // gives it the current properties and finally starts forwarding its settings event.
            this.lazyControl = new Lazy<IPluginControl>(
                () =>
                {
                    var control = this.GetPluginControl();

                    this.pluginTreeListStrategy = new PluginTreeListStrategy(this.uow.ControllerExternalSystemPlugin, this.operationType);
                    control.Init(this.uow, this.pluginTreeListStrategy, this.operationType);
                    control.SetSettings(this.properties);

                    this.onSettingsChangedSubscription =
                        Observable.FromEvent(
                            item => control.OnSettingsChanged += item,
                            item => control.OnSettingsChanged -= item).Subscribe(item =>
                            {
                                // Forwards each change to this plugin's own OnSettingsChanged
                                // listeners.
                                this.OnSettingsChanged?.Invoke();
                            });

                    return control;
                });
        }

        private IPluginControl GetPluginControl()
        {
            // WakeUp, ImportData and UploadTempConfiguration each get their own control; every
            // other type gets the plain tree control.
            switch (this.operationType)
            {
                case OperationTypeXPO.ETypes.WakeUp:
                    return new PluginExternalSystemTreeWithTimeSpanXtraUserControl();
                case OperationTypeXPO.ETypes.ImportData:
                    return new ImportDataXtraUserControl();
                case OperationTypeXPO.ETypes.UploadTempConfiguration:
                    return new PluginExternalSystemTreeDurationImpulseXtraUserControl();
                default:
                    return new PluginExternalSystemTreeXtraUserControl();
            }
        }
    }
}
