namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    partial class MelradexRegistrationPointControl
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
            this.categoryCommonSettings = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.rowCountWorktimeEventBy = new DevExpress.XtraVerticalGrid.Rows.PGridEditorRow();
            this.repositoryItemLookUpEditType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditType)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditType});
            this.propertyGridControl1.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryCommonSettings});
            this.propertyGridControl1.Size = new System.Drawing.Size(573, 255);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // categoryCommonSettings
            // 
            this.categoryCommonSettings.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.rowCountWorktimeEventBy});
            this.categoryCommonSettings.Name = "categoryCommonSettings";
            this.categoryCommonSettings.Properties.Caption = "Общие настройки";
            // 
            // rowCountWorktimeEventBy
            // 
            this.rowCountWorktimeEventBy.Name = "rowCountWorktimeEventBy";
            this.rowCountWorktimeEventBy.Properties.Caption = "Создавать УРВ по событию";
            this.rowCountWorktimeEventBy.Properties.FieldName = "CountWorktimeEventBy";
            this.rowCountWorktimeEventBy.Properties.RowEdit = this.repositoryItemLookUpEditType;
            // 
            // repositoryItemLookUpEditType
            // 
            this.repositoryItemLookUpEditType.AutoHeight = false;
            this.repositoryItemLookUpEditType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("RecName", "RecName")});
            this.repositoryItemLookUpEditType.DisplayMember = "RecName";
            this.repositoryItemLookUpEditType.Name = "repositoryItemLookUpEditType";
            this.repositoryItemLookUpEditType.NullText = "";
            this.repositoryItemLookUpEditType.ShowHeader = false;
            this.repositoryItemLookUpEditType.ValueMember = "RecType";
            // 
            // MelradexRegistrationPointControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGridControl1);
            this.Name = "MelradexRegistrationPointControl";
            this.Size = new System.Drawing.Size(573, 255);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryCommonSettings;
        private DevExpress.XtraVerticalGrid.Rows.PGridEditorRow rowCountWorktimeEventBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditType;
    }
}
