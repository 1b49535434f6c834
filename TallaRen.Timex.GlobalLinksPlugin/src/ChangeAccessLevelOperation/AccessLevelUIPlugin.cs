/*
 * Wraps an OperationAccessLevelXtraUserControl as a plugin whose settings move as JSON. The
 * control is built on first use from the given unit of work and sources, and it gets OnChanged as
 * a callback, so its edits surface as OnSettingsChanged. GetControl, GetSettings and SetSettings
 * all create the control if it does not exist yet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.GlobalLink;
using TallaRen.Timex.SDK.GlobalLink.UI;
using TallaRen.Timex.Shared.XPO;
using Newtonsoft.Json;

namespace TallaRen.Timex.GlobalLinksPlugin.ChangeAccessLevelOperation
{
    /// <summary>
    /// Класс AccessLevelUIPlugin реализует интерфейсы плагина и управление настройками.
    /// LazyControl представляет таблицу <seealso cref="OperationAccessLevelXtraUserControl"/> в виде XtraUserControl.
    /// </summary>
    internal sealed class AccessLevelUIPlugin : IPlugin, ISettings
    {
        /// <summary>
        /// Ленивая инициализация объекта OperationAccessLevelXtraUserControl.
        /// </summary>
        private readonly Lazy<OperationAccessLevelXtraUserControl> lazyControl;

        public AccessLevelUIPlugin(TimexUnitOfWork uow, SourcesCollection sources)
        {
            this.lazyControl = new Lazy<OperationAccessLevelXtraUserControl>(
                () => new OperationAccessLevelXtraUserControl(uow, sources, this.OnChanged));
        }

        public event Action OnSettingsChanged;

        public Control GetControl()
        {
            return this.lazyControl.Value;
        }

        public string GetSettings()
        {
            // Serializes the control's current Settings with Newtonsoft.Json; SetSettings reads
            // the same shape back as AccessLevelPluginSettings.
            return JsonConvert.SerializeObject(this.lazyControl.Value.Settings);
        }

        public void SetSettings(string settings)
        {
            this.lazyControl.Value.Settings = JsonConvert.DeserializeObject<AccessLevelPluginSettings>(settings);
        }

        public IEnumerable<ResultDataItemDescription> GetDescriptionData()
        {
            // No result data is described; each call returns a new empty list.
            return new List<ResultDataItemDescription>();
        }

        public void Dispose()
        {
            // IsValueCreated keeps a never-used plugin from building a control only to dispose it.
            if (this.lazyControl.IsValueCreated)
            {
                this.lazyControl.Value.Dispose();
            }
        }

        /// <summary>
        /// Вызывает событие OnSettingsChanged, которое сигнализирует об изменении настроек.
        /// </summary>
        private void OnChanged()
        {
            // Nothing happens when no handler is attached.
            this.OnSettingsChanged?.Invoke();
        }
    }
}
