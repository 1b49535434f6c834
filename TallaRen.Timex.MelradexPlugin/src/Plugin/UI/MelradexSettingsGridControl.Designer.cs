namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
  sealed partial class MelradexSettingsGridControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
    private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridSettings;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowIp;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowPort;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowPassword;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGrid;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditIp;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditPort;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditPassword;
    private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryDeviceSettings;
    private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryDeviceParametrs;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowNetmask;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowGateway;
    private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryServerParametrs;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowServerIp;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowServerPort;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditMac;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowMac;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditNumber;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowControllerNumber;
    private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryAdditionalParametrs;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowFirmwareVersion;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSwitchMonitoring;
    private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowMonitoringEnabled;

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
      this.propertyGridSettings = new DevExpress.XtraVerticalGrid.PropertyGridControl();
      this.repositoryItemTextEditIp = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repositoryItemTextEditPort = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repositoryItemTextEditPassword = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repositoryItemTextEditMac = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repositoryItemTextEditNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.repositoryItemCheckEditSwitchMonitoring = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.categoryDeviceSettings = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
      this.categoryDeviceParametrs = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
      this.rowIp = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowPort = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowNetmask = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowGateway = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowPassword = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.categoryServerParametrs = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
      this.rowServerIp = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowServerPort = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowMonitoringEnabled = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.categoryAdditionalParametrs = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
      this.rowMac = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowControllerNumber = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.rowFirmwareVersion = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
      this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
      this.layoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.propertyGridSettings)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditIp)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditPort)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditPassword)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditMac)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSwitchMonitoring)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl
      // 
      this.layoutControl.AllowCustomization = false;
      this.layoutControl.Controls.Add(this.propertyGridSettings);
      this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl.Location = new System.Drawing.Point(0, 0);
      this.layoutControl.Margin = new System.Windows.Forms.Padding(0);
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.Root = this.layoutControlGroup;
      this.layoutControl.Size = new System.Drawing.Size(587, 261);
      this.layoutControl.TabIndex = 0;
      this.layoutControl.Text = "layoutControl1";
      // 
      // propertyGridSettings
      // 
      this.propertyGridSettings.Appearance.DisabledRecordValue.Options.UseFont = true;
      this.propertyGridSettings.Appearance.ModifiedRecordValue.Options.UseFont = true;
      this.propertyGridSettings.Appearance.RecordValue.Options.UseFont = true;
      this.propertyGridSettings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.propertyGridSettings.Location = new System.Drawing.Point(0, 0);
      this.propertyGridSettings.Margin = new System.Windows.Forms.Padding(0);
      this.propertyGridSettings.Name = "propertyGridSettings";
      this.propertyGridSettings.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
      this.propertyGridSettings.RecordWidth = 113;
      this.propertyGridSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditIp,
            this.repositoryItemTextEditPort,
            this.repositoryItemTextEditPassword,
            this.repositoryItemTextEditMac,
            this.repositoryItemTextEditNumber,
            this.repositoryItemCheckEditSwitchMonitoring});
      this.propertyGridSettings.RowHeaderWidth = 87;
      this.propertyGridSettings.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryDeviceSettings,
            this.categoryAdditionalParametrs});
      this.propertyGridSettings.Size = new System.Drawing.Size(587, 261);
      this.propertyGridSettings.TabIndex = 7;
      this.propertyGridSettings.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGridConnectionSettings_ValidatingEditor);
      // 
      // repositoryItemTextEditIp
      // 
      this.repositoryItemTextEditIp.AutoHeight = false;
      this.repositoryItemTextEditIp.Mask.EditMask = @"(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
      this.repositoryItemTextEditIp.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.repositoryItemTextEditIp.Name = "repositoryItemTextEditIp";
      // 
      // repositoryItemTextEditPort
      // 
      this.repositoryItemTextEditPort.AutoHeight = false;
      this.repositoryItemTextEditPort.DisplayFormat.FormatString = "{0:#}";
      this.repositoryItemTextEditPort.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.repositoryItemTextEditPort.Mask.EditMask = @"(6553[0-5]|655[0-2]\d|65[0-4]\d{2}|6[0-4]\d{3}|[1-5]\d{4}|[1-9]\d{0,3})";
      this.repositoryItemTextEditPort.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.repositoryItemTextEditPort.MaxLength = 5;
      this.repositoryItemTextEditPort.Name = "repositoryItemTextEditPort";
      this.repositoryItemTextEditPort.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.repositoryItemTextEdit_ParseNumeric);
      // 
      // repositoryItemTextEditPassword
      // 
      this.repositoryItemTextEditPassword.AutoHeight = false;
      this.repositoryItemTextEditPassword.Mask.EditMask = @"(6553[0-5]|655[0-2]\d|65[0-4]\d{2}|6[0-4]\d{3}|[1-5]\d{4}|[1-9]\d{0,3}|0)";
      this.repositoryItemTextEditPassword.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.repositoryItemTextEditPassword.MaxLength = 5;
      this.repositoryItemTextEditPassword.Name = "repositoryItemTextEditPassword";
      this.repositoryItemTextEditPassword.PasswordChar = '*';
      // 
      // repositoryItemTextEditMac
      // 
      this.repositoryItemTextEditMac.AutoHeight = false;
      this.repositoryItemTextEditMac.Mask.EditMask = "([0-9A-Fa-f]{2}\\:){5}([0-9A-Fa-f]{2})";
      this.repositoryItemTextEditMac.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.repositoryItemTextEditMac.Mask.UseMaskAsDisplayFormat = true;
      this.repositoryItemTextEditMac.Name = "repositoryItemTextEditMac";
      this.repositoryItemTextEditMac.EditValueChanged += new System.EventHandler(this.repositoryItemTextEditMac_EditValueChanged);
      // 
      // repositoryItemTextEditNumber
      // 
      this.repositoryItemTextEditNumber.AutoHeight = false;
      this.repositoryItemTextEditNumber.Mask.EditMask = "\\d{0,10}";
      this.repositoryItemTextEditNumber.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
      this.repositoryItemTextEditNumber.Name = "repositoryItemTextEditNumber";
      this.repositoryItemTextEditNumber.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.repositoryItemTextEdit_ParseNumeric);
      // 
      // repositoryItemCheckEditSwitchMonitoring
      // 
      this.repositoryItemCheckEditSwitchMonitoring.AutoHeight = false;
      this.repositoryItemCheckEditSwitchMonitoring.Name = "repositoryItemCheckEditSwitchMonitoring";
      // 
      // categoryDeviceSettings
      // 
      this.categoryDeviceSettings.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryDeviceParametrs,
            this.categoryServerParametrs});
      this.categoryDeviceSettings.Height = 17;
      this.categoryDeviceSettings.Name = "categoryDeviceSettings";
      this.categoryDeviceSettings.Properties.Caption = "External system settings";
      // 
      // categoryDeviceParametrs
      // 
      this.categoryDeviceParametrs.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowIp,
            this.rowPort,
            this.rowNetmask,
            this.rowGateway,
            this.rowPassword});
      this.categoryDeviceParametrs.Name = "categoryDeviceParametrs";
      this.categoryDeviceParametrs.Properties.Caption = "Ethernet";
      // 
      // rowIp
      // 
      this.rowIp.InternalFixed = DevExpress.XtraVerticalGrid.Rows.FixedStyle.Top;
      this.rowIp.IsChildRowsLoaded = true;
      this.rowIp.Name = "rowIp";
      this.rowIp.OptionsRow.AllowMove = false;
      this.rowIp.OptionsRow.AllowMoveToCustomizationForm = false;
      this.rowIp.OptionsRow.AllowSize = false;
      this.rowIp.Properties.Caption = "Ip";
      this.rowIp.Properties.FieldName = "Ip";
      this.rowIp.Properties.RowEdit = this.repositoryItemTextEditIp;
      // 
      // rowPort
      // 
      this.rowPort.IsChildRowsLoaded = true;
      this.rowPort.Name = "rowPort";
      this.rowPort.OptionsRow.AllowMove = false;
      this.rowPort.OptionsRow.AllowMoveToCustomizationForm = false;
      this.rowPort.OptionsRow.AllowSize = false;
      this.rowPort.Properties.Caption = "Port";
      this.rowPort.Properties.FieldName = "Port";
      this.rowPort.Properties.RowEdit = this.repositoryItemTextEditPort;
      // 
      // rowNetmask
      // 
      this.rowNetmask.IsChildRowsLoaded = true;
      this.rowNetmask.Name = "rowNetmask";
      this.rowNetmask.Properties.Caption = "Netmask";
      this.rowNetmask.Properties.FieldName = "Netmask";
      this.rowNetmask.Properties.RowEdit = this.repositoryItemTextEditIp;
      // 
      // rowGateway
      // 
      this.rowGateway.IsChildRowsLoaded = true;
      this.rowGateway.Name = "rowGateway";
      this.rowGateway.Properties.Caption = "Gateway";
      this.rowGateway.Properties.FieldName = "Gateway";
      this.rowGateway.Properties.RowEdit = this.repositoryItemTextEditIp;
      // 
      // rowPassword
      // 
      this.rowPassword.Enabled = false;
      this.rowPassword.IsChildRowsLoaded = true;
      this.rowPassword.Name = "rowPassword";
      this.rowPassword.OptionsRow.AllowMove = false;
      this.rowPassword.OptionsRow.AllowMoveToCustomizationForm = false;
      this.rowPassword.OptionsRow.AllowSize = false;
      this.rowPassword.Properties.Caption = "Password";
      this.rowPassword.Properties.FieldName = "Password";
      this.rowPassword.Properties.RowEdit = this.repositoryItemTextEditPassword;
      // 
      // categoryServerParametrs
      // 
      this.categoryServerParametrs.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowServerIp,
            this.rowServerPort,
            this.rowMonitoringEnabled});
      this.categoryServerParametrs.Name = "categoryServerParametrs";
      this.categoryServerParametrs.Properties.Caption = "Server";
      // 
      // rowServerIp
      // 
      this.rowServerIp.IsChildRowsLoaded = true;
      this.rowServerIp.Name = "rowServerIp";
      this.rowServerIp.Properties.Caption = "Server IP";
      this.rowServerIp.Properties.FieldName = "ServerIp";
      this.rowServerIp.Properties.RowEdit = this.repositoryItemTextEditIp;
      // 
      // rowServerPort
      // 
      this.rowServerPort.IsChildRowsLoaded = true;
      this.rowServerPort.Name = "rowServerPort";
      this.rowServerPort.Properties.Caption = "Server port";
      this.rowServerPort.Properties.FieldName = "ServerPort";
      this.rowServerPort.Properties.RowEdit = this.repositoryItemTextEditPort;
      // 
      // rowMonitoringEnabled
      // 
      this.rowMonitoringEnabled.IsChildRowsLoaded = true;
      this.rowMonitoringEnabled.Name = "rowMonitoringEnabled";
      this.rowMonitoringEnabled.Properties.Caption = "IsMonitoringEnabled";
      this.rowMonitoringEnabled.Properties.FieldName = "IsMonitoringEnabled";
      this.rowMonitoringEnabled.Properties.RowEdit = this.repositoryItemCheckEditSwitchMonitoring;
      // 
      // categoryAdditionalParametrs
      // 
      this.categoryAdditionalParametrs.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowMac,
            this.rowControllerNumber,
            this.rowFirmwareVersion});
      this.categoryAdditionalParametrs.Height = 10;
      this.categoryAdditionalParametrs.Name = "categoryAdditionalParametrs";
      // 
      // rowMac
      // 
      this.rowMac.Height = 16;
      this.rowMac.IsChildRowsLoaded = true;
      this.rowMac.Name = "rowMac";
      this.rowMac.Properties.Caption = "Mac";
      this.rowMac.Properties.FieldName = "MacAddress";
      this.rowMac.Properties.ReadOnly = true;
      this.rowMac.Properties.RowEdit = this.repositoryItemTextEditMac;
      // 
      // rowControllerNumber
      // 
      this.rowControllerNumber.IsChildRowsLoaded = true;
      this.rowControllerNumber.Name = "rowControllerNumber";
      this.rowControllerNumber.Properties.Caption = "Controller number";
      this.rowControllerNumber.Properties.FieldName = "ControllerNumber";
      this.rowControllerNumber.Properties.ReadOnly = true;
      this.rowControllerNumber.Properties.RowEdit = this.repositoryItemTextEditNumber;
      // 
      // rowFirmwareVersion
      // 
      this.rowFirmwareVersion.IsChildRowsLoaded = true;
      this.rowFirmwareVersion.Name = "rowFirmwareVersion";
      this.rowFirmwareVersion.Properties.Caption = "Firmware version";
      this.rowFirmwareVersion.Properties.FieldName = "FirmwareVersion";
      this.rowFirmwareVersion.Properties.ReadOnly = true;
      // 
      // layoutControlGroup
      // 
      this.layoutControlGroup.CustomizationFormText = "layoutControlGroup1";
      this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup.GroupBordersVisible = false;
      this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGrid});
      this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup.Name = "layoutControlGroup";
      this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup.Size = new System.Drawing.Size(587, 261);
      this.layoutControlGroup.TextVisible = false;
      // 
      // layoutControlItemGrid
      // 
      this.layoutControlItemGrid.Control = this.propertyGridSettings;
      this.layoutControlItemGrid.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemGrid.Name = "layoutControlItemGrid";
      this.layoutControlItemGrid.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItemGrid.Size = new System.Drawing.Size(587, 261);
      this.layoutControlItemGrid.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemGrid.TextVisible = false;
      // 
      // MelradexSettingsGridControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "MelradexSettingsGridControl";
      this.Size = new System.Drawing.Size(587, 261);
      this.Validating += new System.ComponentModel.CancelEventHandler(this.MelradexPropertyGridControl_Validating);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
      this.layoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.propertyGridSettings)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditIp)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditPort)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditPassword)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditMac)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSwitchMonitoring)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
