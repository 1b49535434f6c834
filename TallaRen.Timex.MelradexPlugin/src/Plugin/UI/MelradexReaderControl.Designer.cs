namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    partial class MelradexReaderControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.repositoryItemMelradexTimeByte = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemByte = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.categoryCommonSettings = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowAddress = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowPinTimeout = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowFirstCardUnblockResetCount = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.categoryWiegandInput = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowWiegandInputFormat = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMelradexTimeByte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemByte)).BeginInit();
            this.SuspendLayout();

            #region propertyGridControl1
            this.propertyGridControl1.Appearance.DisabledRecordValue.Options.UseFont = true;
            this.propertyGridControl1.Appearance.ModifiedRecordValue.Options.UseFont = true;
            this.propertyGridControl1.Appearance.RecordValue.Options.UseFont = true;
            this.propertyGridControl1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemMelradexTimeByte, this.repositoryItemCheckEdit1, this.repositoryItemByte });
            this.propertyGridControl1.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { this.categoryCommonSettings, this.categoryWiegandInput });
            this.propertyGridControl1.Size = new System.Drawing.Size(875, 135);
            this.propertyGridControl1.TabIndex = 0;
            this.propertyGridControl1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGridControl1_ValidatingEditor);
            #endregion

            #region repositoryItemMelradexTimeByte
            this.repositoryItemMelradexTimeByte.AutoHeight = false;
            this.repositoryItemMelradexTimeByte.Mask.EditMask = "[0-9]|[1][0-9]|[2][0-5]";
            this.repositoryItemMelradexTimeByte.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.repositoryItemMelradexTimeByte.Name = "repositoryItemMelradexTimeByte";
            #endregion

            #region repositoryItemCheckEdit1
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            #endregion

            #region repositoryItemByte
            this.repositoryItemByte.AutoHeight = false;
            this.repositoryItemByte.Mask.EditMask = "[0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5]";
            this.repositoryItemByte.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.repositoryItemByte.Name = "repositoryItemByte";
            #endregion
            
            #region categoryCommonSettings
            this.categoryCommonSettings.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { this.rowAddress, this.rowPinTimeout, this.rowFirstCardUnblockResetCount });
            this.categoryCommonSettings.Name = "categoryCommonSettings";
            this.categoryCommonSettings.Properties.Caption = "Общие настройки";
            #endregion

            #region rowAddress
            this.rowAddress.IsChildRowsLoaded = true;
            this.rowAddress.Name = "rowAddress";
            this.rowAddress.Properties.Caption = "Адрес";
            this.rowAddress.Properties.FieldName = "Number";
            this.rowAddress.Properties.ReadOnly = true;
            #endregion

            #region rowPinTimeout
            this.rowPinTimeout.IsChildRowsLoaded = true;
            this.rowPinTimeout.Name = "rowPinTimeout";
            this.rowPinTimeout.Properties.Caption = "Таймаут для ввода пина";
            this.rowPinTimeout.Properties.FieldName = "TimeoutPin";
            this.rowPinTimeout.Properties.RowEdit = this.repositoryItemMelradexTimeByte;
            #endregion
            
            #region rowFirstCardUnblockResetCount
            this.rowFirstCardUnblockResetCount.IsChildRowsLoaded = true;
            this.rowFirstCardUnblockResetCount.Name = "rowFirstCardUnblockResetCount";
            this.rowFirstCardUnblockResetCount.Properties.Caption = "Количество прикладываний карты для отмены разблокировки первой картой";
            this.rowFirstCardUnblockResetCount.Properties.FieldName = "FirstCardUnblockResetCount";
            this.rowFirstCardUnblockResetCount.Properties.RowEdit = repositoryItemByte;
            #endregion

            #region categoryWiegandInput
            this.categoryWiegandInput.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { this.rowWiegandInputFormat });
            this.categoryWiegandInput.Name = "categoryWiegandInput";
            this.categoryWiegandInput.Properties.Caption = "Wiegand вход";
            #endregion

            #region rowWiegandInputFormat
            this.rowWiegandInputFormat.IsChildRowsLoaded = true;
            this.rowWiegandInputFormat.Name = "rowWiegandInputFormat";
            this.rowWiegandInputFormat.Properties.Caption = "Формат";
            this.rowWiegandInputFormat.Properties.FieldName = "WiegandInputFormat";
            
            #endregion
            
            #region MelradexReaderControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGridControl1);
            this.Name = "MelradexReaderControl";
            this.Size = new System.Drawing.Size(875, 135);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMelradexTimeByte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemByte)).EndInit();
            this.ResumeLayout(false);
            #endregion
        }

        #endregion

        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryWiegandInput;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowWiegandInputFormat;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryCommonSettings;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowAddress;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemMelradexTimeByte;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemByte;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowPinTimeout;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowFirstCardUnblockResetCount;
    }
}
