namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    partial class MelradexOutputControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelradexOutputControl));
            this.categoryCommonSettings = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowNumber = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.rowImpulseDuration = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.propertyGridControl = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // categoryCommonSettings
            // 
            this.categoryCommonSettings.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowNumber,
            this.rowImpulseDuration});
            this.categoryCommonSettings.Height = 17;
            this.categoryCommonSettings.Name = "categoryCommonSettings";
            this.categoryCommonSettings.Properties.Caption = "Общие настройки";
            // 
            // rowNumber
            // 
            this.rowNumber.Height = 16;
            this.rowNumber.IsChildRowsLoaded = true;
            this.rowNumber.Name = "rowNumber";
            this.rowNumber.Properties.Caption = "Адрес";
            this.rowNumber.Properties.FieldName = "Number";
            this.rowNumber.Properties.ReadOnly = true;
            // 
            // rowImpulseDuration
            // 
            this.rowImpulseDuration.IsChildRowsLoaded = true;
            this.rowImpulseDuration.Name = "rowImpulseDuration";
            this.rowImpulseDuration.Properties.Caption = "Длительность импульса";
            this.rowImpulseDuration.Properties.FieldName = "ImpulseDuration";
            this.rowImpulseDuration.Properties.ReadOnly = false;
            this.rowImpulseDuration.Properties.RowEdit = this.repositoryItemTextEdit;
            // 
            // repositoryItemTextEdit
            // 
            this.repositoryItemTextEdit.AutoHeight = false;
            this.repositoryItemTextEdit.Mask.EditMask = resources.GetString("repositoryItemTextEdit.Mask.EditMask");
            this.repositoryItemTextEdit.Mask.IgnoreMaskBlank = false;
            this.repositoryItemTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.repositoryItemTextEdit.Mask.ShowPlaceHolders = false;
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
            // 
            // propertyGridControl
            // 
            this.propertyGridControl.Appearance.DisabledRecordValue.Options.UseFont = true;
            this.propertyGridControl.Appearance.ModifiedRecordValue.Options.UseFont = true;
            this.propertyGridControl.Appearance.RecordValue.Options.UseFont = true;
            this.propertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl.Name = "propertyGridControl";
            this.propertyGridControl.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit});
            this.propertyGridControl.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryCommonSettings});
            this.propertyGridControl.Size = new System.Drawing.Size(875, 77);
            this.propertyGridControl.TabIndex = 0;
            // 
            // MelradexOutputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGridControl);
            this.Name = "MelradexOutputControl";
            this.Size = new System.Drawing.Size(875, 77);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryCommonSettings;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowImpulseDuration;

    }
}
