namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    partial class MelradexWizardConnectionControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.TextEdit textEditPort;
        private DevExpress.XtraEditors.TextEdit textEditIp;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIp;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPort;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPassword;

        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditPort = new DevExpress.XtraEditors.TextEdit();
            this.textEditIp = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemIp = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPort = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPassword = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPassword)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.textEditPassword);
            this.layoutControl1.Controls.Add(this.textEditPort);
            this.layoutControl1.Controls.Add(this.textEditIp);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(904, 72);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(51, 50);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.Mask.EditMask = "(6553[0-5]|655[0-2]\\d|65[0-4]\\d{2}|6[0-4]\\d{3}|[1-5]\\d{4}|[1-9]\\d{0,3}|0)";
            this.textEditPassword.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.textEditPassword.Properties.MaxLength = 5;
            this.textEditPassword.Properties.PasswordChar = '*';
            this.textEditPassword.Size = new System.Drawing.Size(851, 20);
            this.textEditPassword.StyleController = this.layoutControl1;
            this.textEditPassword.TabIndex = 6;
            this.textEditPassword.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.textEdit_InvalidValue);
            this.textEditPassword.EditValueChanged += new System.EventHandler(this.OnPropertyChanged);
            this.textEditPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textEditPassword_Validating);
            // 
            // textEditPort
            // 
            this.textEditPort.Location = new System.Drawing.Point(51, 26);
            this.textEditPort.Name = "textEditPort";
            this.textEditPort.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.textEditPort.Properties.Mask.EditMask = "(6553[0-5]|655[0-2]\\d|65[0-4]\\d{2}|6[0-4]\\d{3}|[1-5]\\d{4}|[1-9]\\d{0,3})";
            this.textEditPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.textEditPort.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textEditPort.Properties.MaxLength = 5;
            this.textEditPort.Size = new System.Drawing.Size(851, 20);
            this.textEditPort.StyleController = this.layoutControl1;
            this.textEditPort.TabIndex = 5;
            this.textEditPort.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.textEdit_InvalidValue);
            this.textEditPort.EditValueChanged += new System.EventHandler(this.OnPropertyChanged);
            this.textEditPort.Validating += new System.ComponentModel.CancelEventHandler(this.textEditPort_Validating);
            // 
            // textEditIp
            // 
            this.textEditIp.Location = new System.Drawing.Point(51, 2);
            this.textEditIp.Name = "textEditIp";
            this.textEditIp.Properties.Mask.EditMask = "(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])";
            this.textEditIp.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.textEditIp.Size = new System.Drawing.Size(851, 20);
            this.textEditIp.StyleController = this.layoutControl1;
            this.textEditIp.TabIndex = 4;
            this.textEditIp.ToolTipTitle = "Test";
            this.textEditIp.InvalidValue += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.textEdit_InvalidValue);
            this.textEditIp.EditValueChanged += new System.EventHandler(this.OnPropertyChanged);
            this.textEditIp.Validating += new System.ComponentModel.CancelEventHandler(this.textEditAddress_Validating);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemIp,
            this.layoutControlItemPort,
            this.layoutControlItemPassword});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(904, 72);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemIp
            // 
            this.layoutControlItemIp.Control = this.textEditIp;
            this.layoutControlItemIp.CustomizationFormText = "IP";
            this.layoutControlItemIp.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemIp.Name = "layoutControlItemIp";
            this.layoutControlItemIp.Size = new System.Drawing.Size(904, 24);
            this.layoutControlItemIp.Text = "Address";
            this.layoutControlItemIp.TextSize = new System.Drawing.Size(46, 13);
            // 
            // layoutControlItemPort
            // 
            this.layoutControlItemPort.Control = this.textEditPort;
            this.layoutControlItemPort.CustomizationFormText = "Port";
            this.layoutControlItemPort.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemPort.Name = "layoutControlItemPort";
            this.layoutControlItemPort.Size = new System.Drawing.Size(904, 24);
            this.layoutControlItemPort.Text = "Port";
            this.layoutControlItemPort.TextSize = new System.Drawing.Size(46, 13);
            // 
            // layoutControlItemPassword
            // 
            this.layoutControlItemPassword.Control = this.textEditPassword;
            this.layoutControlItemPassword.CustomizationFormText = "Key";
            this.layoutControlItemPassword.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemPassword.Name = "layoutControlItemPassword";
            this.layoutControlItemPassword.Size = new System.Drawing.Size(904, 24);
            this.layoutControlItemPassword.Text = "Password";
            this.layoutControlItemPassword.TextSize = new System.Drawing.Size(46, 13);
            // 
            // MelradexWizardConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "MelradexWizardConnectionControl";
            this.Size = new System.Drawing.Size(904, 72);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditIp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPassword)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
