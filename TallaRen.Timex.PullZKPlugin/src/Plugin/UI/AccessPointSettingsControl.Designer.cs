namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    sealed partial class AccessPointSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categorySettings;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowUnblockByFirstCardTimeZone;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowDoorUnlockTimeout;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowUnblockByTimeZone;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowWorkByTimeZone;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryMonitoringDveri;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowDelayBeforeDoorStayOpenedAlaram;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowCloseBySensor;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowSensorType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditTimeZones;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditSensorType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditStayOpenedAlarm;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditTZwithDeleteBtn;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                };
                TallaRen.Timex.Shared.CommonClasses.LocalCulture.Changed -= SetupUI;
                settings.PropertyChanged -= OnPropertyChanged;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryItemLookUpEditTimeZones = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditSensorType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemSpinEditStayOpenedAlarm = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemLookUpEditTZwithDeleteBtn = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.categorySettings = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowWorkByTimeZone = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowUnblockByTimeZone = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowDoorUnlockTimeout = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowUnblockByFirstCardTimeZone = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.categoryMonitoringDveri = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowDelayBeforeDoorStayOpenedAlaram = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowSensorType = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowCloseBySensor = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditTimeZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditSensorType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditStayOpenedAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditTZwithDeleteBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.propertyGridControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(666, 345);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Appearance.DisabledRecordValue.Options.UseFont = true;
            this.propertyGridControl1.Appearance.ModifiedRecordValue.Options.UseFont = true;
            this.propertyGridControl1.Appearance.ModifiedRow.Options.UseFont = true;
            this.propertyGridControl1.Appearance.RecordValue.Options.UseFont = true;
            this.propertyGridControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.propertyGridControl1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.propertyGridControl1.Location = new System.Drawing.Point(2, 2);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditTimeZones,
            this.repositoryItemLookUpEditSensorType,
            this.repositoryItemCheckEdit,
            this.repositoryItemSpinEditStayOpenedAlarm,
            this.repositoryItemLookUpEditTZwithDeleteBtn});
            this.propertyGridControl1.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categorySettings,
            this.categoryMonitoringDveri});
            this.propertyGridControl1.Size = new System.Drawing.Size(662, 341);
            this.propertyGridControl1.TabIndex = 4;
            // 
            // repositoryItemLookUpEditTimeZones
            // 
            this.repositoryItemLookUpEditTimeZones.AutoHeight = false;
            this.repositoryItemLookUpEditTimeZones.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditTimeZones.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name1")});
            this.repositoryItemLookUpEditTimeZones.DisplayMember = "Name";
            this.repositoryItemLookUpEditTimeZones.Name = "repositoryItemLookUpEditTimeZones";
            this.repositoryItemLookUpEditTimeZones.ShowHeader = false;
            this.repositoryItemLookUpEditTimeZones.ValueMember = "Oid";
            // 
            // repositoryItemLookUpEditSensorType
            // 
            this.repositoryItemLookUpEditSensorType.AutoHeight = false;
            this.repositoryItemLookUpEditSensorType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditSensorType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("RecName", "Name2")});
            this.repositoryItemLookUpEditSensorType.DisplayMember = "RecName";
            this.repositoryItemLookUpEditSensorType.Name = "repositoryItemLookUpEditSensorType";
            this.repositoryItemLookUpEditSensorType.ShowHeader = false;
            this.repositoryItemLookUpEditSensorType.ValueMember = "RecType";
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.AutoHeight = false;
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // repositoryItemSpinEditStayOpenedAlarm
            // 
            this.repositoryItemSpinEditStayOpenedAlarm.AutoHeight = false;
            this.repositoryItemSpinEditStayOpenedAlarm.IsFloatValue = false;
            this.repositoryItemSpinEditStayOpenedAlarm.Mask.EditMask = "\\d|\\d\\d";
            this.repositoryItemSpinEditStayOpenedAlarm.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.repositoryItemSpinEditStayOpenedAlarm.Mask.SaveLiteral = false;
            this.repositoryItemSpinEditStayOpenedAlarm.Mask.ShowPlaceHolders = false;
            this.repositoryItemSpinEditStayOpenedAlarm.Mask.UseMaskAsDisplayFormat = true;
            this.repositoryItemSpinEditStayOpenedAlarm.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.repositoryItemSpinEditStayOpenedAlarm.Name = "repositoryItemSpinEditStayOpenedAlarm";
            // 
            // repositoryItemLookUpEditTZwithDeleteBtn
            // 
            this.repositoryItemLookUpEditTZwithDeleteBtn.AutoHeight = false;
            this.repositoryItemLookUpEditTZwithDeleteBtn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemLookUpEditTZwithDeleteBtn.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name1")});
            this.repositoryItemLookUpEditTZwithDeleteBtn.DisplayMember = "Name";
            this.repositoryItemLookUpEditTZwithDeleteBtn.Name = "repositoryItemLookUpEditTZwithDeleteBtn";
            this.repositoryItemLookUpEditTZwithDeleteBtn.NullText = "";
            this.repositoryItemLookUpEditTZwithDeleteBtn.ShowHeader = false;
            this.repositoryItemLookUpEditTZwithDeleteBtn.ValueMember = "Oid";
            this.repositoryItemLookUpEditTZwithDeleteBtn.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemLookUpEditTZwithDeleteBtn_ButtonClick);
            // 
            // categorySettings
            // 
            this.categorySettings.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowWorkByTimeZone,
            this.rowUnblockByTimeZone,
            this.rowDoorUnlockTimeout,
            this.rowUnblockByFirstCardTimeZone});
            this.categorySettings.Height = 18;
            this.categorySettings.Name = "categorySettings";
            // 
            // rowWorkByTimeZone
            // 
            this.rowWorkByTimeZone.IsChildRowsLoaded = true;
            this.rowWorkByTimeZone.Name = "rowWorkByTimeZone";
            this.rowWorkByTimeZone.OptionsRow.AllowMove = false;
            this.rowWorkByTimeZone.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowWorkByTimeZone.OptionsRow.AllowSize = false;
            this.rowWorkByTimeZone.Properties.FieldName = "WorkByTimeZone";
            this.rowWorkByTimeZone.Properties.RowEdit = this.repositoryItemLookUpEditTimeZones;
            // 
            // rowUnblockByTimeZone
            // 
            this.rowUnblockByTimeZone.IsChildRowsLoaded = true;
            this.rowUnblockByTimeZone.Name = "rowUnblockByTimeZone";
            this.rowUnblockByTimeZone.OptionsRow.AllowMove = false;
            this.rowUnblockByTimeZone.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowUnblockByTimeZone.OptionsRow.AllowSize = false;
            this.rowUnblockByTimeZone.Properties.FieldName = "UnblockByTimeZone";
            this.rowUnblockByTimeZone.Properties.RowEdit = this.repositoryItemLookUpEditTimeZones;
            // 
            // rowDoorUnlockTimeout
            // 
            this.rowDoorUnlockTimeout.IsChildRowsLoaded = true;
            this.rowDoorUnlockTimeout.Name = "rowDoorUnlockTimeout";
            this.rowDoorUnlockTimeout.OptionsRow.AllowMove = false;
            this.rowDoorUnlockTimeout.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowDoorUnlockTimeout.OptionsRow.AllowSize = false;
            this.rowDoorUnlockTimeout.Properties.FieldName = "DoorUnlockTimeout";
            this.rowDoorUnlockTimeout.Properties.RowEdit = this.repositoryItemSpinEditStayOpenedAlarm;
            // 
            // rowUnblockByFirstCardTimeZone
            // 
            this.rowUnblockByFirstCardTimeZone.IsChildRowsLoaded = true;
            this.rowUnblockByFirstCardTimeZone.Name = "rowUnblockByFirstCardTimeZone";
            this.rowUnblockByFirstCardTimeZone.OptionsRow.AllowMove = false;
            this.rowUnblockByFirstCardTimeZone.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowUnblockByFirstCardTimeZone.OptionsRow.AllowSize = false;
            this.rowUnblockByFirstCardTimeZone.Properties.FieldName = "UnblockByFirstCardTimeZone";
            this.rowUnblockByFirstCardTimeZone.Properties.RowEdit = this.repositoryItemLookUpEditTZwithDeleteBtn;
            // 
            // categoryMonitoringDveri
            // 
            this.categoryMonitoringDveri.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowDelayBeforeDoorStayOpenedAlaram,
            this.rowSensorType,
            this.rowCloseBySensor});
            this.categoryMonitoringDveri.Height = 18;
            this.categoryMonitoringDveri.Name = "categoryMonitoringDveri";
            // 
            // rowDelayBeforeDoorStayOpenedAlaram
            // 
            this.rowDelayBeforeDoorStayOpenedAlaram.IsChildRowsLoaded = true;
            this.rowDelayBeforeDoorStayOpenedAlaram.Name = "rowDelayBeforeDoorStayOpenedAlaram";
            this.rowDelayBeforeDoorStayOpenedAlaram.OptionsRow.AllowMove = false;
            this.rowDelayBeforeDoorStayOpenedAlaram.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowDelayBeforeDoorStayOpenedAlaram.OptionsRow.AllowSize = false;
            this.rowDelayBeforeDoorStayOpenedAlaram.Properties.FieldName = "DelayBeforeDoorStayOpenedAlaram";
            this.rowDelayBeforeDoorStayOpenedAlaram.Properties.RowEdit = this.repositoryItemSpinEditStayOpenedAlarm;
            // 
            // rowSensorType
            // 
            this.rowSensorType.IsChildRowsLoaded = true;
            this.rowSensorType.Name = "rowSensorType";
            this.rowSensorType.OptionsRow.AllowMove = false;
            this.rowSensorType.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowSensorType.OptionsRow.AllowSize = false;
            this.rowSensorType.Properties.FieldName = "SensorType";
            this.rowSensorType.Properties.RowEdit = this.repositoryItemLookUpEditSensorType;
            // 
            // rowCloseBySensor
            // 
            this.rowCloseBySensor.IsChildRowsLoaded = true;
            this.rowCloseBySensor.Name = "rowCloseBySensor";
            this.rowCloseBySensor.OptionsRow.AllowMove = false;
            this.rowCloseBySensor.OptionsRow.AllowMoveToCustomizationForm = false;
            this.rowCloseBySensor.OptionsRow.AllowSize = false;
            this.rowCloseBySensor.Properties.FieldName = "CloseBySensor";
            this.rowCloseBySensor.Properties.RowEdit = this.repositoryItemCheckEdit;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(666, 345);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.propertyGridControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(666, 345);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // AccessPointSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AccessPointSettingsControl";
            this.Size = new System.Drawing.Size(666, 345);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditTimeZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditSensorType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditStayOpenedAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditTZwithDeleteBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
