namespace TallaRen.Timex.GlobalLinksPlugin.ExternalSystemOperations.ServiceOperations.UI
{
    sealed partial class PluginExternalSystemTreeXtraUserControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginExternalSystemTreeXtraUserControl));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItemSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemClearAll = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageMain = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupMain = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.externalSystemsTreeXtraUserControl1 = new TallaRen.Timex.Common.Controls.ExternalSystemsTree.ExternalSystemsTreeXtraUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barButtonItemSelectAll,
            this.barButtonItemClearAll});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 3;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageMain});
            this.ribbonControl1.Size = new System.Drawing.Size(774, 141);
            // 
            // barButtonItemSelectAll
            // 
            this.barButtonItemSelectAll.Caption = "barButtonItem1";
            this.barButtonItemSelectAll.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemSelectAll.Id = 1;
            this.barButtonItemSelectAll.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemSelectAll.LargeGlyph")));
            this.barButtonItemSelectAll.Name = "barButtonItemSelectAll";
            this.barButtonItemSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSelectAll_ItemClick);
            // 
            // barButtonItemClearAll
            // 
            this.barButtonItemClearAll.Caption = "barButtonItem2";
            this.barButtonItemClearAll.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItemClearAll.Id = 2;
            this.barButtonItemClearAll.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemClearAll.LargeGlyph")));
            this.barButtonItemClearAll.Name = "barButtonItemClearAll";
            this.barButtonItemClearAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemClearAll_ItemClick);
            // 
            // ribbonPageMain
            // 
            this.ribbonPageMain.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupMain});
            this.ribbonPageMain.Name = "ribbonPageMain";
            this.ribbonPageMain.Text = "ribbonPage1";
            // 
            // ribbonPageGroupMain
            // 
            this.ribbonPageGroupMain.AllowTextClipping = false;
            this.ribbonPageGroupMain.ItemLinks.Add(this.barButtonItemSelectAll);
            this.ribbonPageGroupMain.ItemLinks.Add(this.barButtonItemClearAll);
            this.ribbonPageGroupMain.Name = "ribbonPageGroupMain";
            this.ribbonPageGroupMain.ShowCaptionButton = false;
            this.ribbonPageGroupMain.Text = "ribbonPageGroup1";
            // 
            // externalSystemsTreeXtraUserControl1
            // 
            this.externalSystemsTreeXtraUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.externalSystemsTreeXtraUserControl1.Location = new System.Drawing.Point(0, 141);
            this.externalSystemsTreeXtraUserControl1.Margin = new System.Windows.Forms.Padding(0);
            this.externalSystemsTreeXtraUserControl1.Name = "externalSystemsTreeXtraUserControl1";
            this.externalSystemsTreeXtraUserControl1.Size = new System.Drawing.Size(774, 309);
            this.externalSystemsTreeXtraUserControl1.TabIndex = 1;
            // 
            // PluginExternalSystemTreeXtraUserControl
            // 
            this.Controls.Add(this.externalSystemsTreeXtraUserControl1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "PluginExternalSystemTreeXtraUserControl";
            this.Size = new System.Drawing.Size(774, 450);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageMain;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupMain;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSelectAll;
        private DevExpress.XtraBars.BarButtonItem barButtonItemClearAll;
        private TallaRen.Timex.Common.Controls.ExternalSystemsTree.ExternalSystemsTreeXtraUserControl externalSystemsTreeXtraUserControl1;
    }
}
