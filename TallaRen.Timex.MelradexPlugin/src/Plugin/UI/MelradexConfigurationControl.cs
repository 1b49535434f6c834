/*
 * Builds a settings page for a device: a radio group chooses a configuration mode, a palette lists
 * element types, and a tree shows the device composite with an editable hardware address on each
 * node. The composite is fixed first, either from the saved container or from a preset. Only then
 * is a ConfigurationController created over it, because the palette and the tree both read from
 * the controller. The controller tracks which addresses are used. It decides which palette entries
 * are enabled and which addresses the lookup offers, and each address edit goes back to it through
 * ReplaceNumber. Choosing a preset rebuilds the composite, refreshes the controller and rebuilds
 * the tree. GetSettings turns the current mode and composite into JSON.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.Common.Interfaces;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.SDK.ExternalSystem.UI;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using TallaRen.GalvoLor.Communication;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.Plugin.UI
{
    internal sealed partial class MelradexConfigurationControl : SettingsControl
    {
        /// <summary>
        /// Maps a zero-based hardware address, as stored on the device, to the one-based number the
        /// user sees in the address lookup.
        /// </summary>
        private sealed class NumberMapping
        {
            public NumberMapping(byte deviceValue)
            {
                DeviceValue = deviceValue;
            }

            /// <summary>
            /// This is the lookup's ValueMember, so this byte is what a node's Address holds and
            /// what repositoryNumbers_EditValueChanging casts OldValue and NewValue to.
            /// </summary>
            public byte DeviceValue { get; }

            /// <summary>
            /// One-based display value, so device address 0 is shown as 1 and device address 11 as
            /// 12.
            /// </summary>
            public int DisplayValue => DeviceValue + 1;
        }

        /// <summary>
        /// Assigned once in the constructor and kept for the control's lifetime. A preset switch
        /// refreshes it through UpdateNumbers instead of replacing it, so the drag manager and the
        /// palette handler keep working with the same instance.
        /// </summary>
        private readonly ConfigurationController configurationController;
        private readonly ConnectionProperties connectionProp;
        private readonly IDisposable treeListVisibleSubscription;
        /// <summary>
        /// Created whenever Custom mode is entered, then disposed and set to null when a preset is
        /// chosen, so it is null while a preset mode is active.
        /// </summary>
        private SystemDragDropManager dragDropManager;
        /// <summary>
        /// The palette's data source. Its items are updated in place by UpdateElementPanel and are
        /// never replaced.
        /// </summary>
        private BindingList<TreeListElement> elements;
        private IContainer components;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControl layoutControl1;
        private LayoutControlItem layoutControlItem1;
        private RadioGroup configRadioGroup;
        private TreeList systemTreeList;
        private LayoutControlItem layoutControlItem2;
        private TreeListColumn colName;
        private TreeListColumn colType;
        private SplitterItem elementPanelSplitter;
        private TreeList treeListElements;
        private LayoutControlItem layoutControlElements;
        private TreeListColumn elementCollumnName;
        private TreeListColumn colAddress;
        private RepositoryItemLookUpEdit repositoryNumbers;
        /// <summary>
        /// One entry per element type the palette offers, seven in all. Their order here has no
        /// effect, because SetupElementsPanel sorts them by Name.
        /// </summary>
        private readonly List<TreeListElement> baseElementsList = new List<TreeListElement>
            {
                new TreeListElement(EType.Reader),
                new TreeListElement(EType.RegistrationPoint),
                new TreeListElement(EType.ExitButton),
                new TreeListElement(EType.DoorSensor),
                new TreeListElement(EType.AccessPoint),
                new TreeListElement(EType.Input),
                new TreeListElement(EType.Output)
            };
        /// <summary>
        /// Holds the chosen ConfigType and the current Composite. It is the single object that
        /// GetSettings serializes, so anything the page should save must end up here.
        /// </summary>
        private readonly ConfigurationProperties configurationProperties = new ConfigurationProperties();
        
        public MelradexConfigurationControl(ConfigurationContainer container, ConnectionProperties connectionProperties, EAppearanceType type)
        {
            // The composite comes from the saved container when one is given. For the OneDoor
            // appearance, the preset built below replaces it.
            container.IfNotNull(item => configurationProperties.Composite = MelradexComposite.CreateComposite(item));
            connectionProp = connectionProperties;
            InitializeComponent();
            SetupUI();
            // Only the OneDoor appearance calls SetDeviceConfigTypes, which shows the mode radio
            // group. The Custom appearance leaves the group hidden, as InitializeComponent set it,
            // so there the mode cannot change and the palette is shown from the start.
            if (type == EAppearanceType.OneDoor)
            {
                configurationProperties.ConfigType = ConfigurationProperties.EConfigType.OneDoor;
                SetDeviceConfigTypes();
                configurationProperties.Composite = new ConfigurationBuilder.ConfigurationBuilder(ConfigurationProperties.EConfigType.OneDoor, connectionProp).BuildConfiguration();
            }
            else
            {
                configurationProperties.ConfigType = ConfigurationProperties.EConfigType.Custom;
                ElementPanelVisibility = LayoutVisibility.Always;
            }
            // Created only after the composite is final. SetupElementsPanel and SetupSystemTree
            // both use the controller, so they must run after this.
            configurationController = new ConfigurationController(configurationProperties.Composite);
            SetupElementsPanel();
            SetupSystemTree();
            // The largest pool is the 12 inputs, so the default lookup holds device values 0 to
            // 11, shown as 1 to 12. While a cell is being edited, systemTreeList_ShownEditor swaps
            // in a narrower list.
            repositoryNumbers.DataSource = Enumerable.Range(0, Math.Max(Math.Max(MelradexElementsNumbersPool.InputsCount, MelradexElementsNumbersPool.OutputsCount), MelradexElementsNumbersPool.ReadersCount))
                .Select(item => new NumberMapping((byte)item)).ToList();
            systemTreeList.ForceInitialize();
            treeListElements.BestFitColumns(true);
            // Take(1) makes this expand the nodes only on the first VisibleChanged. The
            // subscription then completes, and Dispose releases it.
            treeListVisibleSubscription = Observable.FromEventPattern(item => systemTreeList.VisibleChanged += item, item => systemTreeList.VisibleChanged -= item)
                                                    .Take(1)
                                                    .Subscribe(item => ExpandNodes());
        }

        public override string Text => ResManager.DeviceMode;

        /// <summary>
        /// Write-only. The palette and its splitter are always shown or hidden together, so the
        /// layout never shows a splitter beside a missing panel.
        /// </summary>
        private LayoutVisibility ElementPanelVisibility
        {
            set
            {
                layoutControlElements.Visibility = value;
                elementPanelSplitter.Visibility = value;
            }
        }

        private void SetupElementsPanel()
        {
            // The palette lists the base elements sorted by name. Each entry's Enabled flag is
            // recomputed whenever the controller reports changed numbers.
            elements = new BindingList<TreeListElement>(baseElementsList.OrderBy(item => item.Name).ToList());
            treeListElements.StateImageList = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().Image16Collection;
            treeListElements.DataSource = elements;
            treeListElements.ForceInitialize();
            // Subscribed before the first UpdateElementPanel call, so the initial state and every
            // later number change reported by the controller both refresh the palette.
            configurationController.OnNumbersUpdated += UpdateElementPanel;
            UpdateElementPanel();
        }

        private void UpdateElementPanel() 
        {
            // An element type is enabled only while the controller can still create one, for
            // example while it has a free address.
            elements.ForEach(item => item.Enabled = configurationController.CanCreate(item.Type));
            // Enabled is set on items that already exist, so the tree is asked to read them again.
            // NodeCellStyle then greys out the rows that are now disabled.
            treeListElements.RefreshDataSource();
        }
        
        private void SetupSystemTree()
        {
            if (configurationProperties.ConfigType == ConfigurationProperties.EConfigType.Custom)
            {
                // Drag and drop into the device tree exists only in Custom mode. Preset modes keep
                // the tree fixed.
                dragDropManager = new SystemDragDropManager(systemTreeList, configurationController);
            }
            systemTreeList.StateImageList = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().Image16Collection;
            // BuildTree also expands the top-level nodes. The VisibleChanged subscription does the
            // same again on first show.
            BuildTree(configurationProperties.Composite);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This handler is attached in code by SetDeviceConfigTypes, not in
                // InitializeComponent, so it is detached here by hand.
                configRadioGroup.SelectedIndexChanged -= configRadioGroup_SelectedIndexChanged;
                dragDropManager?.Dispose();
                // Assigned in the constructor, so it is never null here. Disposing it after the
                // single expansion has already run has no further effect.
                treeListVisibleSubscription.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetupUI()
        {
            colName.Caption = ResManager.Nazvanie;
            colType.Caption = ResManager.Type;
            colAddress.Caption = ResManager.HardwareAddress;
        }

        private void SetDeviceConfigTypes()
        {
            // Cleared first so the group holds only the enum's values, with no duplicates if this
            // runs again.
            configRadioGroup.Properties.Items.Clear();
            // Each radio item's value is the enum member itself, so
            // configRadioGroup_SelectedIndexChanged can cast EditValue straight back to
            // EConfigType.
            configRadioGroup.Properties.Items.AddRange(RepositoreFactory.EmumToNamedList<ConfigurationProperties.EConfigType>()
                                                                        .Select(item => new RadioGroupItem(item.RecType, item.RecName)).ToArray());
            configRadioGroup.EditValue = configurationProperties.ConfigType;
            // Subscribed after EditValue is assigned, so setting the initial value does not run
            // the handler and rebuild the preset.
            configRadioGroup.SelectedIndexChanged += configRadioGroup_SelectedIndexChanged;
            layoutControlItem1.Visibility = LayoutVisibility.Always;
        }
        
        /// <summary>
        /// Both the mode and the full composite go into the string, so a saved page can later be
        /// rebuilt through the container passed to the constructor.
        /// </summary>
        public override string GetSettings()
        {
            // Json.NET throws on a self-referencing loop by default. With Ignore, back references
            // in the composite are skipped, so serialization still succeeds.
            return JsonConvert.SerializeObject(configurationProperties, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        private void configRadioGroup_TabIndexChanged(object sender, EventArgs e)
        {
            FireSettingsChangedEvent();
        }

        private void BuildTree(MelradexComposite container)
        {
            // The updater batches the data-source swap, so the tree is redrawn once rather than
            // per node.
            using (systemTreeList.CreateUpdater())
            {
                // CreateNodes is lazy, so ToList enumerates the composite once and gives the tree
                // a fixed list instead of a query that would run again on each read.
                systemTreeList.DataSource = CreateNodes(container).ToList();
            }
            systemTreeList.RefreshDataSource();
            ExpandNodes();
        }

        /// <summary>
        /// Example: a root with children A and B, where A has a child A1, gives the order root, A,
        /// A1, B.
        /// </summary>
        private static IEnumerable<MelradexSystemNode> CreateNodes(MelradexComposite composite)
        {
            // Flattens the composite depth-first, with each parent before its children. Every
            // child is expected to be a MelradexComposite.
            return EnumerableEx.Return(new MelradexSystemNode(composite)).Concat(composite.Children.SelectMany(item => CreateNodes(item as MelradexComposite)));
        }

        /// <summary>
        /// Both trees use this handler. The icon index comes from the same icon holder whose
        /// Image16Collection each tree uses as its StateImageList, so the index and the images
        /// match. Nodes whose data is not an ITreeNode keep the default image.
        /// </summary>
        private void GetStateImage(object sender, GetStateImageEventArgs e)
        {
            var element = e.Node.GetData<ITreeNode>();
            if (element != null)
            {
                e.NodeImageIndex = ServiceLocator.GetService<ExternalSystemTypeIconHolder>().GetImage16Index(element.Type);
            }
        }

        private void configRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The radio items' values are EConfigType members, so this cast matches the items
            // built in SetDeviceConfigTypes.
            configurationProperties.ConfigType = (ConfigurationProperties.EConfigType)configRadioGroup.EditValue;
            // Switching to Custom keeps the current composite and only enables dragging. Any other
            // mode discards it and builds the preset.
            if (configurationProperties.ConfigType.HasFlag(ConfigurationProperties.EConfigType.Custom))
            {
                ElementPanelVisibility = LayoutVisibility.Always;
                dragDropManager = new SystemDragDropManager(systemTreeList, configurationController);
                FireSettingsChangedEvent();
                return;
            }
            ElementPanelVisibility = LayoutVisibility.Never;
            // The drag manager is disposed and cleared so a later switch back to Custom starts
            // with exactly one manager.
            if (dragDropManager != null)
            {
                dragDropManager.Dispose();
                dragDropManager = null;
            }
            // The controller's number bookkeeping is refreshed from the new preset before the tree
            // is rebuilt. The tree and the palette's Enabled flags then agree.
            configurationProperties.Composite = new ConfigurationBuilder.ConfigurationBuilder(configurationProperties.ConfigType, connectionProp).BuildConfiguration();
            configurationController.UpdateNumbers(configurationProperties.Composite);
            BuildTree(configurationProperties.Composite);
            FireSettingsChangedEvent();
        }

        private void systemTreeList_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            var treeList = (TreeList) sender;
            // Cells in the auto-filter row may be left empty, because an empty filter clears
            // filtering. Real cells must not be blank.
            if (treeList.Selection.OfType<TreeListAutoFilterNode>().Any() || !string.IsNullOrWhiteSpace(e.Value?.ToString()))
            {
                return;
            }
            // A null value gives a null string, which counts as blank, and so does whitespace
            // only. Both are rejected with the same message.
            e.Valid = false;
            e.ErrorText = ResManager.ValueCantBeEmpty;
        }
        
        private void systemTreeList_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Shift are swallowed so they do not reach the tree's default key handling.
            if (e.KeyCode.IsAny(Keys.Escape, Keys.ShiftKey))
            {
                e.Handled = true;
            }
        }
        
        private void treeListElements_DragOver(object sender, DragEventArgs e)
        {
            // The element palette is only a drag source, so every drop onto it is refused.
            e.Effect = DragDropEffects.None;
        }

        private void treeListElements_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            // An index of -1 shows no drag image.
            e.ImageIndex = -1;
        }

        private void treeListElements_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Null when the node's data is not a TreeListElement. Such a row keeps its normal
            // style.
            var element = e.Node.GetData<TreeListElement>();
            if (element == null || element.Enabled)
            {
                return;
            }
            // Disabled elements stay visible but greyed out. A focused disabled row keeps the
            // highlight colour so focus is still visible.
            e.Appearance.BackColor = e.Node.Focused ? CommonStatic.GetHighlightColor() : CommonStatic.GetDisabledColor();
            e.Appearance.ForeColor = CommonStatic.GetDisabledTextColor();
        }

        private void treeListElements_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // Only element types the controller can still create may be dragged into the device
            // tree.
            e.CanDrag = e.Node.GetData<TreeListElement>().Enabled;
        }

        private void systemTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only the address column is custom drawn. Every other column always uses the default
            // drawing.
            if (e.Column != colAddress)
            {
                return;
            }
            // For non-editable nodes, marking the address cell as handled skips the default
            // drawing, so no address is shown.
            if (e.Node.GetData<MelradexSystemNode>().IfNotNull(item => !item.IsEditable))
            {
                e.Handled = true;
            }
        }

        private void systemTreeList_ShownEditor(object sender, EventArgs e)
        {
            var treeList = (TreeList) sender;
            // Null when the focused node is not a MelradexSystemNode, for example in the
            // auto-filter row. The editor then keeps the default list of all addresses.
            var node = treeList.FocusedNode.GetData<MelradexSystemNode>();
            // The editor offers only the free addresses for this node's type plus the node's own
            // address, so the current value stays selectable. For example, free {1, 4} with
            // current 2 gives device values 1, 2, 4, shown as 2, 3, 5.
            if (node != null && treeList.ActiveEditor is LookUpEdit)
            {
                ((LookUpEdit) treeList.ActiveEditor).Properties.DataSource =
                    configurationController.GetFreeNums(node.Type).Concat(EnumerableEx.Return(node.Address)).OrderBy(item => item).Select(item => new NumberMapping(item))
                                           .ToList();
            }
        }

        private void repositoryNumbers_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Edits in the auto-filter row and unchanged values are ignored. Otherwise the old
            // address is released and the new one taken for this node's type.
            if (!(systemTreeList.FocusedNode is TreeListAutoFilterNode) && (byte) e.NewValue != (byte) e.OldValue)
            {
                configurationController.ReplaceNumber(systemTreeList.FocusedNode.GetData<MelradexSystemNode>().Type, (byte) e.OldValue, (byte) e.NewValue);
            }
        }

        private void ExpandNodes()
        {
            // Only top-level nodes are set expanded here.
            systemTreeList.Nodes.ForEach(item => item.Expanded = true);
        }

        /// <summary>
        /// Builds the layout: the radio group sits on top, with the palette, a splitter and the
        /// device tree below. The radio group, the palette and the splitter start hidden, and the
        /// constructor decides which of them to show. Every tree, editor and lookup handler is
        /// wired here, except SelectedIndexChanged on the radio group. The address column uses
        /// repositoryNumbers, which stores DeviceValue and shows DisplayValue, and the address
        /// filter compares the shown text.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            configRadioGroup = new RadioGroup();
            layoutControl1 = new LayoutControl();
            treeListElements = new TreeList();
            elementCollumnName = new TreeListColumn();
            systemTreeList = new TreeList();
            colName = new TreeListColumn();
            colType = new TreeListColumn();
            colAddress = new TreeListColumn();
            repositoryNumbers = new RepositoryItemLookUpEdit();
            layoutControlItem2 = new LayoutControlItem();
            elementPanelSplitter = new SplitterItem();
            layoutControlElements = new LayoutControlItem();
            ((ISupportInitialize) layoutControlGroup1).BeginInit();
            ((ISupportInitialize) layoutControlItem1).BeginInit();
            ((ISupportInitialize) configRadioGroup.Properties).BeginInit();
            ((ISupportInitialize) layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize) treeListElements).BeginInit();
            ((ISupportInitialize) systemTreeList).BeginInit();
            ((ISupportInitialize) repositoryNumbers).BeginInit();
            ((ISupportInitialize) layoutControlItem2).BeginInit();
            ((ISupportInitialize) elementPanelSplitter).BeginInit();
            ((ISupportInitialize) layoutControlElements).BeginInit();
            SuspendLayout();
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, elementPanelSplitter, layoutControlElements });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(579, 430);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = configRadioGroup;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(0, 100);
            layoutControlItem1.MinSize = new Size(250, 100);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(579, 100);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            layoutControlItem1.Visibility = LayoutVisibility.Never;
            // 
            // configRadioGroup
            // 
            configRadioGroup.Location = new Point(2, 2);
            configRadioGroup.Name = "configRadioGroup";
            configRadioGroup.Properties.BorderStyle = BorderStyles.NoBorder;
            configRadioGroup.Size = new Size(575, 96);
            configRadioGroup.StyleController = layoutControl1;
            configRadioGroup.TabIndex = 5;
            configRadioGroup.TabIndexChanged += configRadioGroup_TabIndexChanged;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(treeListElements);
            layoutControl1.Controls.Add(systemTreeList);
            layoutControl1.Controls.Add(configRadioGroup);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(471, 134, 250, 350);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(579, 430);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // treeListElements
            // 
            treeListElements.AllowDrop = true;
            treeListElements.Columns.AddRange(new[] { elementCollumnName });
            treeListElements.Location = new Point(2, 102);
            treeListElements.Name = "treeListElements";
            treeListElements.OptionsBehavior.AutoChangeParent = false;
            treeListElements.OptionsBehavior.AutoPopulateColumns = false;
            treeListElements.OptionsBehavior.Editable = false;
            treeListElements.OptionsClipboard.AllowCopy = DefaultBoolean.True;
            treeListElements.OptionsClipboard.CopyNodeHierarchy = DefaultBoolean.True;
            treeListElements.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Multiple;
            treeListElements.OptionsView.ShowColumns = false;
            treeListElements.OptionsView.ShowHorzLines = false;
            treeListElements.OptionsView.ShowIndicator = false;
            treeListElements.OptionsView.ShowRoot = false;
            treeListElements.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            treeListElements.Size = new Size(137, 326);
            treeListElements.TabIndex = 9;
            treeListElements.GetStateImage += GetStateImage;
            treeListElements.NodeCellStyle += treeListElements_NodeCellStyle;
            treeListElements.BeforeDragNode += treeListElements_BeforeDragNode;
            treeListElements.CalcNodeDragImageIndex += treeListElements_CalcNodeDragImageIndex;
            treeListElements.DragOver += treeListElements_DragOver;
            // 
            // elementCollumnName
            // 
            elementCollumnName.Caption = "Name";
            elementCollumnName.FieldName = "Name";
            elementCollumnName.Name = "elementCollumnName";
            elementCollumnName.Visible = true;
            elementCollumnName.VisibleIndex = 0;
            // 
            // systemTreeList
            // 
            systemTreeList.AllowDrop = true;
            systemTreeList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            systemTreeList.Columns.AddRange(new[] { colName, colType, colAddress });
            systemTreeList.Location = new Point(148, 102);
            systemTreeList.Name = "systemTreeList";
            systemTreeList.OptionsBehavior.AutoPopulateColumns = false;
            systemTreeList.OptionsBehavior.EnableFiltering = true;
            systemTreeList.OptionsBehavior.ShowEditorOnMouseUp = true;
            systemTreeList.OptionsClipboard.AllowCopy = DefaultBoolean.True;
            systemTreeList.OptionsClipboard.CopyNodeHierarchy = DefaultBoolean.True;
            systemTreeList.OptionsFilter.FilterMode = FilterMode.Smart;
            systemTreeList.OptionsSelection.UseIndicatorForSelection = true;
            systemTreeList.OptionsView.EnableAppearanceEvenRow = true;
            systemTreeList.OptionsView.ShowAutoFilterRow = true;
            systemTreeList.RepositoryItems.AddRange(new RepositoryItem[] { repositoryNumbers });
            systemTreeList.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            systemTreeList.Size = new Size(429, 326);
            systemTreeList.TabIndex = 6;
            systemTreeList.GetStateImage += GetStateImage;
            systemTreeList.ValidatingEditor += systemTreeList_ValidatingEditor;
            systemTreeList.ShownEditor += systemTreeList_ShownEditor;
            systemTreeList.CustomDrawNodeCell += systemTreeList_CustomDrawNodeCell;
            systemTreeList.ShowingEditor += systemTreeList_ShowingEditor;
            systemTreeList.KeyDown += systemTreeList_KeyDown;
            // 
            // colName
            // 
            colName.Caption = "Name";
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.Visible = true;
            colName.VisibleIndex = 0;
            // 
            // colType
            // 
            colType.Caption = "Type";
            colType.FieldName = "TypeName";
            colType.Name = "colType";
            colType.Visible = true;
            colType.VisibleIndex = 1;
            // 
            // colAddress
            // 
            colAddress.Caption = "Address";
            colAddress.ColumnEdit = repositoryNumbers;
            colAddress.FieldName = "Address";
            colAddress.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            colAddress.Name = "colAddress";
            colAddress.Visible = true;
            colAddress.VisibleIndex = 2;
            // 
            // repositoryNumbers
            // 
            repositoryNumbers.AutoHeight = false;
            repositoryNumbers.Buttons.AddRange(new[] { new EditorButton(ButtonPredefines.Combo) });
            repositoryNumbers.Columns.AddRange(new[] { new LookUpColumnInfo("DisplayValue", "DisplayValue") });
            repositoryNumbers.DisplayMember = "DisplayValue";
            repositoryNumbers.Name = "repositoryNumbers";
            repositoryNumbers.NullText = "";
            repositoryNumbers.ShowFooter = false;
            repositoryNumbers.ShowHeader = false;
            repositoryNumbers.ShowLines = false;
            repositoryNumbers.ValueMember = "DeviceValue";
            repositoryNumbers.EditValueChanging += repositoryNumbers_EditValueChanging;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = systemTreeList;
            layoutControlItem2.Location = new Point(146, 100);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(433, 330);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // elementPanelSplitter
            // 
            elementPanelSplitter.AllowHotTrack = true;
            elementPanelSplitter.Location = new Point(141, 100);
            elementPanelSplitter.Name = "elementPanelSplitter";
            elementPanelSplitter.Size = new Size(5, 330);
            elementPanelSplitter.Visibility = LayoutVisibility.Never;
            // 
            // layoutControlElements
            // 
            layoutControlElements.Control = treeListElements;
            layoutControlElements.Location = new Point(0, 100);
            layoutControlElements.Name = "layoutControlElements";
            layoutControlElements.Size = new Size(141, 330);
            layoutControlElements.TextSize = new Size(0, 0);
            layoutControlElements.TextVisible = false;
            layoutControlElements.Visibility = LayoutVisibility.Never;
            // 
            // MelradexConfigurationControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "MelradexConfigurationControl";
            Size = new Size(579, 430);
            ((ISupportInitialize) layoutControlGroup1).EndInit();
            ((ISupportInitialize) layoutControlItem1).EndInit();
            ((ISupportInitialize) configRadioGroup.Properties).EndInit();
            ((ISupportInitialize) layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize) treeListElements).EndInit();
            ((ISupportInitialize) systemTreeList).EndInit();
            ((ISupportInitialize) repositoryNumbers).EndInit();
            ((ISupportInitialize) layoutControlItem2).EndInit();
            ((ISupportInitialize) elementPanelSplitter).EndInit();
            ((ISupportInitialize) layoutControlElements).EndInit();
            ResumeLayout(false);
        }
    }
}
