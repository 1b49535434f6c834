/*
 * Shows a NumberProperties object in a DevExpress property grid with one read-only "Number" row,
 * and exchanges it with the host as JSON. GetSettings serializes the object, and SetSettings
 * merges JSON into that same instance. Edits reach the host as a settings-changed event through
 * OnPropertyChanged. The constructor attaches the culture and property-change handlers, and
 * Dispose detaches them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    /// <summary>
    /// Контрол, описывающий поведение плагина в нумераторе пассажирских устройств
    /// </summary>
    internal sealed class MelradexNumberPropertyControl : SettingsControl
    {
        private IContainer components;
        private CategoryRow categoryCommonSettings;
        private PropertyGridControl propertyGridControl;
        private PGridEditorRow rowNumber;

        /// <summary>
        /// Любые настройки для передачи их по специальному коннектору поставщиком в плагин(специфично для Melradex)
        /// </summary>
        private readonly NumberProperties settings = new NumberProperties();

        /// <summary>
        /// Конструктор MelradexNumberPropertyControl
        /// </summary>
        public MelradexNumberPropertyControl()
        {
            // Must run first, because SetupUI and Init both use propertyGridControl, which it
            // creates.
            InitializeComponent();
            SetupUI();
            Init();
            // A culture change reapplies the grid setup; Dispose removes this handler.
            LocalCulture.Changed += SetupUI;
        }

        private void SetupUI()
        {
            propertyGridControl.SetupUI<NumberProperties>();
        }

        /// <summary>
        /// Инициализация компонентов контрола
        /// </summary>
        private void Init()
        {
            // The grid edits this single instance directly, so GetSettings always reads the values
            // currently shown.
            propertyGridControl.SelectedObject = settings;
            settings.PropertyChanged += OnPropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LocalCulture.Changed -= SetupUI;
                settings.PropertyChanged -= OnPropertyChanged;
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Получение настроек
        /// </summary>
        /// <returns>Строка с сериализованными настройками</returns>
        public override string GetSettings()
        {
            return JsonConvert.SerializeObject(settings);
        }

        /// <summary>
        /// Установка настроек
        /// </summary>
        /// <param name="settingsStr">Строка с настройками</param>
        public override void SetSettings(string settingsStr)
        {
            // Detaching first keeps the load from being reported to the host as a user change.
            settings.PropertyChanged -= OnPropertyChanged;
            // PopulateObject writes into the existing instance, so the grid's SelectedObject stays
            // valid; properties missing from the JSON keep their current values.
            JsonConvert.PopulateObject(settingsStr, settings);
            // Redraws the grid so it shows the loaded values.
            propertyGridControl.Refresh();
            settings.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Обработчик изменения настроек
        /// </summary>
        /// <param name="sender">Объект, инициатор события</param>
        /// <param name="propertyChangedEventArgs">Аргумент с измененным свойством</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            FireSettingsChangedEvent();
        }

        /// <summary>
        /// Builds one "Общие настройки" category holding the read-only "Адрес" row bound to Number;
        /// NoSort keeps rows in the order added.
        /// </summary>
        private void InitializeComponent()
        {
            categoryCommonSettings = new CategoryRow();
            rowNumber = new PGridEditorRow();
            propertyGridControl = new PropertyGridControl();
            ((ISupportInitialize)propertyGridControl).BeginInit();
            SuspendLayout();

            categoryCommonSettings.ChildRows.AddRange(new BaseRow[] { rowNumber });
            categoryCommonSettings.Height = 17;
            categoryCommonSettings.Name = "categoryCommonSettings";
            categoryCommonSettings.Properties.Caption = "Общие настройки";

            rowNumber.Height = 16;
            rowNumber.IsChildRowsLoaded = true;
            rowNumber.Name = "rowNumber";
            rowNumber.Properties.Caption = "Адрес";
            rowNumber.Properties.FieldName = "Number";
            rowNumber.Properties.ReadOnly = true;

            propertyGridControl.Appearance.DisabledRecordValue.Options.UseFont = true;
            propertyGridControl.Appearance.ModifiedRecordValue.Options.UseFont = true;
            propertyGridControl.Appearance.RecordValue.Options.UseFont = true;
            propertyGridControl.Dock = DockStyle.Fill;
            propertyGridControl.Location = new Point(0, 0);
            propertyGridControl.Name = "propertyGridControl";
            propertyGridControl.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            propertyGridControl.Rows.AddRange(new BaseRow[] { categoryCommonSettings });
            propertyGridControl.Size = new Size(875, 254);
            propertyGridControl.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(propertyGridControl);
            Name = "MelradexNumberPropertyControl";
            Size = new Size(875, 254);
            ((ISupportInitialize)propertyGridControl).EndInit();
            ResumeLayout(false);
        }
    }
}
