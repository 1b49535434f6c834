/*
 * Builds a settings panel for a PullZK device that shows a list of element types on the left and
 * the device's configuration tree on the right. In Default mode a radio group lets the user choose
 * Standard, where the tree is generated by ConfigurationBuilder and is read only, or Custom, where
 * elements are dragged from the list into the tree through SystemDragDropManager. A
 * ConfigurationController wraps the current composite, and its OnConfigurationUpdated event
 * re-enables list rows and tells the host that settings changed. The composite must be settled
 * before the controller is built, and GetSettings returns the configuration properties as JSON.
 */
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Devices;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.PullZKPlugin.ConfigurationBuilder;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using Newtonsoft.Json;
using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TallaRen.Timex.PullZKPlugin.Plugin.UI
{
    internal sealed class PullZKConfigurationControl : SettingsControl
    {
        /// <summary>
        /// The six element types the user can add; SetupElementsPanel binds a copy of this list
        /// sorted by Name, so this list's own order does not matter.
        /// </summary>
        readonly List<TreeListElement> baseElementsList = new List<TreeListElement> 
        {
            new TreeListElement(EType.AccessPoint),
            new TreeListElement(EType.Reader),
            new TreeListElement(EType.RegistrationPoint),
            new TreeListElement(EType.ExitButton),
            new TreeListElement(EType.DoorSensor),
            new TreeListElement(EType.Input),
        };

        /// <summary>
        /// The one object GetSettings serializes. The constructor and the radio handler keep its
        /// ConfigType and Composite in step with what the panel shows.
        /// </summary>
        private readonly PullZKConfigurationProperties configurationProperties = new PullZKConfigurationProperties();

        /// <summary>
        /// Created once in the constructor. When the user switches back to Standard it is given the
        /// regenerated composite through UpdateNumbers and is not recreated.
        /// </summary>
        private readonly ConfigurationController configurationController;
        /// <summary>
        /// Kept, together with deviceInfo, so the standard configuration can be rebuilt each time
        /// the user switches back to Standard.
        /// </summary>
        private readonly ConnectionProperties connectionProperties;
        private readonly IDeviceInfo deviceInfo;

        public PullZKConfigurationControl(ConfigurationContainer container, EAppearanceType type,
            ConnectionProperties connectionProperties, IDeviceInfo deviceInfo)
        {
            this.connectionProperties = connectionProperties;
            this.deviceInfo = deviceInfo;

            // A container passed in is applied first. In Default mode the standard configuration
            // below replaces it, so a loaded composite only survives in Custom mode.
            container.IfNotNull(item =>
                configurationProperties.Composite = PullZKComposite.CreateComposite(item));

            // The designer controls must exist before SetupUI sets their captions and before any
            // later step touches the trees or the radio group.
            InitializeComponent();

            SetupUI();

            // Only Default mode offers the Standard/Custom choice. Custom mode starts with the
            // element panel open and no radio group.
            if (type == EAppearanceType.Default)
            {
                configurationProperties.ConfigType = PullZKConfigurationProperties.EConfigType.Standart;
                // The radio group is filled and wired only here, so its change handler only ever
                // runs for controls created in Default mode.
                SetDeviceConfigTypes();
                configurationProperties.Composite = 
                    ConfigurationBuilder.ConfigurationBuilder.CreateStandartConfiguration(connectionProperties, deviceInfo);

                ElementPanelVisibility = LayoutVisibility.Never;
            }
            else
            {
                configurationProperties.ConfigType = PullZKConfigurationProperties.EConfigType.Custom;
                ElementPanelVisibility = LayoutVisibility.Always;
            }

            // The controller must be built after the composite is final. SetupElementsPanel and
            // SetupSystemTree both read it through CanCreate and the drag manager.
            configurationController = new ConfigurationController(configurationProperties.Composite, deviceInfo);

            SetupElementsPanel();
            SetupSystemTree();
            systemTreeList.ForceInitialize();
            treeListElements.BestFitColumns(true);

            // Take(1) expands the tree on its first visibility change only. The subscription then
            // completes and is disposed with the control.
            treeListVisibleSubscription = Observable.FromEventPattern(
                item => systemTreeList.VisibleChanged += item,
                item => systemTreeList.VisibleChanged -= item).Take(1).Subscribe(item => ExpandNodes());
        }

        /// <summary>
        /// The getter always returns the localized resource string, whatever value is assigned to
        /// Text.
        /// </summary>
        public override string Text
        {
            get { return ResManager.DeviceMode; }
        }

        /// <summary>
        /// Write only. The splitter is hidden together with the element list so no divider is left
        /// beside the tree alone.
        /// </summary>
        private LayoutVisibility ElementPanelVisibility
        {
            set
            {
                layoutControlElements.Visibility = value;
                splitter.Visibility = value;
            }
        }

        private void SetupSystemTree()
        {
            // Dragging into the tree is enabled only in Custom mode. In Standard mode the tree is
            // display only.
            if (configurationProperties.ConfigType == PullZKConfigurationProperties.EConfigType.Custom)
            {
                // The Standard/Custom switch handler replaces or disposes this manager later.
                dragDropManager = new SystemDragDropManager(systemTreeList, configurationController);
            }

            // The icon list is shared with the element list. treeListElements_GetStateImage picks
            // indices from this same collection by element type.
            systemTreeList.StateImageList = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().Image16Collection;
            BuildTree(configurationProperties.Composite);
        }

        /// <summary>
        /// Event handlers are detached before the components are released, so a late event cannot
        /// reach controls that are already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                configRadioGroup.SelectedIndexChanged -= configRadioGroup_SelectedIndexChanged;
                // Detach from the controller so it does not keep calling into a disposed panel.
                configurationController.OnConfigurationUpdated -= UpdateElementPanel;
                dragDropManager?.Dispose();

                // If the tree never became visible, this removes the pending VisibleChanged
                // handler.
                treeListVisibleSubscription.Dispose();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run after the controller exists, because it subscribes to the controller and asks
        /// it which types can be created.
        /// </summary>
        private void SetupElementsPanel()
        {
            // The element list is sorted by Name once. Only each item's Enabled flag changes
            // afterwards.
            elements = new BindingList<TreeListElement>(
                baseElementsList.OrderBy(item => item.Name).ToList());

            treeListElements.StateImageList = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().Image16Collection;
            // A BindingList lets the tree list show later changes to the items once
            // RefreshDataSource is called.
            treeListElements.DataSource = elements;
            treeListElements.ForceInitialize();

            configurationController.OnConfigurationUpdated += UpdateElementPanel;
            // Every configuration change made through the controller also tells the host that the
            // settings have changed.
            configurationController.OnConfigurationUpdated += FireSettingsChangedEvent;

            // This first call sets Enabled for the starting configuration. Later updates come
            // through OnConfigurationUpdated.
            UpdateElementPanel();
        }

        /// <summary>
        /// Runs once at setup and then on every OnConfigurationUpdated. For example, if
        /// CanCreate(Reader) is false after a change, the Reader row turns grey and cannot be
        /// dragged.
        /// </summary>
        private void UpdateElementPanel()
        {
            // Enabled drives both the grey styling and whether a row may be dragged.
            // RefreshDataSource makes the list repaint.
            elements.ForEach(item => item.Enabled = configurationController.CanCreate(item.Type));
            treeListElements.RefreshDataSource();
        }

        /// <summary>
        /// Called only in Default mode. It fills the radio group from the enum and makes it
        /// visible, because the designer sets its layout item to Never.
        /// </summary>
        private void SetDeviceConfigTypes()
        {
            configRadioGroup.Properties.Items.Clear();
            // The items are rebuilt from the enum, so the radio values are EConfigType members.
            // The change handler casts EditValue back to EConfigType.
            configRadioGroup.Properties.Items.AddRange(RepositoreFactory.EmumToNamedList<PullZKConfigurationProperties.EConfigType>()
                .Select(item => new RadioGroupItem(item.RecType, item.RecName)).ToArray());

            // EditValue is set before the handler is attached, so this initial value does not
            // trigger a rebuild.
            configRadioGroup.EditValue = configurationProperties.ConfigType;
            configRadioGroup.SelectedIndexChanged += configRadioGroup_SelectedIndexChanged;
            layoutControlItem1.Visibility = LayoutVisibility.Always;
        }

        /// <summary>
        /// Runs whenever the user picks another option after the control has been built.
        /// </summary>
        void configRadioGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            configurationProperties.ConfigType = (PullZKConfigurationProperties.EConfigType)configRadioGroup.EditValue;

            // The Custom branch keeps the current composite and only enables editing.
            if (configurationProperties.ConfigType.HasFlag(PullZKConfigurationProperties.EConfigType.Custom))
            {
                ElementPanelVisibility = LayoutVisibility.Always;

                dragDropManager = new SystemDragDropManager(systemTreeList, configurationController);
                FireSettingsChangedEvent();
            }
            else
            {
                ElementPanelVisibility = LayoutVisibility.Never;
                // Disposing the manager stops drops into the tree. Setting the field to null stops
                // Dispose from disposing the manager a second time.
                dragDropManager?.Dispose();
                dragDropManager = null;

                // Going back to Standard throws away any custom tree and regenerates the standard
                // configuration.
                configurationProperties.Composite =
                    ConfigurationBuilder.ConfigurationBuilder.CreateStandartConfiguration(connectionProperties, deviceInfo);

                // The controller is told about the new composite before the tree is rebuilt from
                // it.
                configurationController.UpdateNumbers(configurationProperties.Composite);
                BuildTree(configurationProperties.Composite);
            }
        }

        /// <summary>
        /// Replaces the tree's data source with a flat node list built from the composite, then
        /// expands it, so after each rebuild the tree is shown fully expanded.
        /// </summary>
        private void BuildTree(PullZKComposite container)
        {
            // The updater batches the data source change into a single redraw.
            using (systemTreeList.CreateUpdater())
            {
                // ToList runs the recursive flattening once, so the tree binds to a fixed list and
                // not to a lazy query.
                systemTreeList.DataSource = CreateNodes(container).ToList();
            }

            systemTreeList.RefreshDataSource();
            ExpandNodes();
        }

        private void ExpandNodes()
        {
            systemTreeList.ExpandAll();
        }

        /// <summary>
        /// This flattens the composite depth first, with each parent ahead of its children. For
        /// example, root A with children B and C, and B with child D, yields A, B, D, C.
        /// </summary>
        private static IEnumerable<PullZKSystemNode> CreateNodes(PullZKComposite composite)
        {
            // Return yields the node for this composite, and Concat adds each child's flattened
            // sequence after it in order of the children.
            return EnumerableEx.Return(new PullZKSystemNode(composite))
                .Concat(composite.Children.SelectMany(item => CreateNodes(item as PullZKComposite)));
        }

        /// <summary>
        /// The host receives the whole properties object, both the chosen ConfigType and the
        /// composite tree, as one JSON string.
        /// </summary>
        public override string GetSettings()
        {
            // Reference loops in the object graph are skipped instead of making serialization
            // throw.
            return JsonConvert.SerializeObject(configurationProperties,
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Replaces the designer's fixed Name and Type column captions with localized text.
        /// </summary>
        private void SetupUI()
        {
            colName.Caption = ResManager.Nazvanie;
            colType.Caption = ResManager.Type;
        }

        private SystemDragDropManager dragDropManager;
        private BindingList<TreeListElement> elements;
        /// <summary>
        /// Assigned once in the constructor and disposed in Dispose.
        /// </summary>
        private readonly IDisposable treeListVisibleSubscription;        

        private void configRadioGroup_TabIndexChanged(object sender, System.EventArgs e)
        {
            FireSettingsChangedEvent();
        }

        /// <summary>
        /// Styles the rows of the element list by their Enabled flag, which UpdateElementPanel
        /// sets.
        /// </summary>
        private void treeListElements_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            var item = e.Node.GetData<TreeListElement>();

            // Enabled rows and rows that are not TreeListElement keep the default style.
            if (item == null || item.Enabled == true)
            {
                return;
            }

            // A focused disabled row still shows the highlight, so the selection stays visible.
            e.Appearance.BackColor = e.Node.Focused ? CommonStatic.GetHighlightColor() : CommonStatic.GetDisabledColor();
            e.Appearance.ForeColor = CommonStatic.GetDisabledTextColor();
        }

        /// <summary>
        /// Rows whose data is not an ITreeNode keep the default image index.
        /// </summary>
        private void treeListElements_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            // Both tree lists use this handler. ITreeNode covers the items of either list.
            var item = e.Node.GetData<ITreeNode>();

            if (item != null)
            {
                e.NodeImageIndex = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().GetImage16Index(item.Type);
            }
        }

        private void treeListElements_DragOver(object sender, DragEventArgs e)
        {
            // The element list never accepts drops, so parts can only move from the list into the
            // system tree.
            e.Effect = DragDropEffects.None;
        }

        private void treeListElements_CalcNodeDragImageIndex(object sender, DevExpress.XtraTreeList.CalcNodeDragImageIndexEventArgs e)
        {
            // A value of -1 suppresses the drag image on the source list.
            e.ImageIndex = -1;
        }

        /// <summary>
        /// Each row of this list is bound to a TreeListElement from elements, so Enabled is read
        /// without a null check.
        /// </summary>
        private void treeListElements_BeforeDragNode(object sender, DevExpress.XtraTreeList.BeforeDragNodeEventArgs e)
        {
            // Parts the controller cannot create at the moment cannot be dragged.
            e.CanDrag = e.Node.GetData<TreeListElement>().Enabled;
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.RadioGroup configRadioGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTreeList.TreeList treeListElements;
        private DevExpress.XtraTreeList.Columns.TreeListColumn elementCollumnName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlElements;
        private DevExpress.XtraTreeList.TreeList systemTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        /// <summary>
        /// A lookup editor that shows DisplayValue and stores DeviceValue. It is registered in the
        /// system tree's repository items.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryNumbers;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.SplitterItem splitter;

        /// <summary>
        /// Designer layout: the radio group spans the top and is hidden by default, the element
        /// list sits at the lower left, the splitter is next to it, and the system tree fills the
        /// lower right.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.systemTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryNumbers = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.treeListElements = new DevExpress.XtraTreeList.TreeList();
            this.elementCollumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.configRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlElements = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitter = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.systemTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryNumbers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.systemTreeList);
            this.layoutControl1.Controls.Add(this.treeListElements);
            this.layoutControl1.Controls.Add(this.configRadioGroup);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(386, 224, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(589, 409);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // systemTreeList
            // 
            this.systemTreeList.AllowDrop = true;
            this.systemTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.systemTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colType});
            this.systemTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.systemTreeList.Location = new System.Drawing.Point(274, 144);
            this.systemTreeList.Name = "systemTreeList";
            this.systemTreeList.OptionsBehavior.AutoPopulateColumns = false;
            this.systemTreeList.OptionsBehavior.EnableFiltering = true;
            this.systemTreeList.OptionsBehavior.ShowEditorOnMouseUp = true;
            this.systemTreeList.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.systemTreeList.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.systemTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.systemTreeList.OptionsSelection.UseIndicatorForSelection = true;
            this.systemTreeList.OptionsView.EnableAppearanceEvenRow = true;
            this.systemTreeList.OptionsView.ShowAutoFilterRow = true;
            this.systemTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryNumbers});
            this.systemTreeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            this.systemTreeList.Size = new System.Drawing.Size(311, 261);
            this.systemTreeList.TabIndex = 11;
            this.systemTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeListElements_GetStateImage);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "TypeName";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 1;
            // 
            // repositoryNumbers
            // 
            this.repositoryNumbers.AutoHeight = false;
            this.repositoryNumbers.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryNumbers.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayValue", "DisplayValue")});
            this.repositoryNumbers.DisplayMember = "DisplayValue";
            this.repositoryNumbers.Name = "repositoryNumbers";
            this.repositoryNumbers.NullText = "";
            this.repositoryNumbers.ShowFooter = false;
            this.repositoryNumbers.ShowHeader = false;
            this.repositoryNumbers.ShowLines = false;
            this.repositoryNumbers.ValueMember = "DeviceValue";
            // 
            // treeListElements
            // 
            this.treeListElements.AllowDrop = true;
            this.treeListElements.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.elementCollumnName});
            this.treeListElements.Location = new System.Drawing.Point(4, 144);
            this.treeListElements.Name = "treeListElements";
            this.treeListElements.OptionsBehavior.AutoChangeParent = false;
            this.treeListElements.OptionsBehavior.AutoPopulateColumns = false;
            this.treeListElements.OptionsBehavior.Editable = false;
            this.treeListElements.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.treeListElements.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.treeListElements.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.treeListElements.OptionsView.ShowColumns = false;
            this.treeListElements.OptionsView.ShowHorzLines = false;
            this.treeListElements.OptionsView.ShowIndicator = false;
            this.treeListElements.OptionsView.ShowRoot = false;
            this.treeListElements.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            this.treeListElements.Size = new System.Drawing.Size(261, 261);
            this.treeListElements.TabIndex = 10;
            this.treeListElements.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeListElements_GetStateImage);
            this.treeListElements.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeListElements_NodeCellStyle);
            this.treeListElements.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.treeListElements_BeforeDragNode);
            this.treeListElements.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.treeListElements_CalcNodeDragImageIndex);
            this.treeListElements.DragOver += new System.Windows.Forms.DragEventHandler(this.treeListElements_DragOver);
            // 
            // elementCollumnName
            // 
            this.elementCollumnName.Caption = "Name";
            this.elementCollumnName.FieldName = "Name";
            this.elementCollumnName.Name = "elementCollumnName";
            this.elementCollumnName.Visible = true;
            this.elementCollumnName.VisibleIndex = 0;
            // 
            // configRadioGroup
            // 
            this.configRadioGroup.Location = new System.Drawing.Point(4, 4);
            this.configRadioGroup.Name = "configRadioGroup";
            this.configRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.configRadioGroup.Size = new System.Drawing.Size(581, 136);
            this.configRadioGroup.StyleController = this.layoutControl1;
            this.configRadioGroup.TabIndex = 6;
            this.configRadioGroup.TabIndexChanged += new System.EventHandler(this.configRadioGroup_TabIndexChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlElements,
            this.layoutControlItem3,
            this.splitter});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(589, 409);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.configRadioGroup;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(585, 140);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlElements
            // 
            this.layoutControlElements.Control = this.treeListElements;
            this.layoutControlElements.Location = new System.Drawing.Point(0, 140);
            this.layoutControlElements.Name = "layoutControlElements";
            this.layoutControlElements.Size = new System.Drawing.Size(265, 265);
            this.layoutControlElements.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlElements.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.systemTreeList;
            this.layoutControlItem3.Location = new System.Drawing.Point(270, 140);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(315, 265);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // splitter
            // 
            this.splitter.AllowHotTrack = true;
            this.splitter.Location = new System.Drawing.Point(265, 140);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(5, 265);
            // 
            // PullZKConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "PullZKConfigurationControl";
            this.Size = new System.Drawing.Size(589, 409);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.systemTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryNumbers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
