using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Common.Controls.ExternalSystemsTree
{
    /// <summary>
    /// The tree of external system objects that a strategy lists (each node under its parent object), with
    /// their name and type.
    /// </summary>
    public sealed class ExternalSystemsTreeXtraUserControl : XtraUserControl
    {
        private readonly TreeList treeList = new TreeList { Dock = DockStyle.Fill, KeyFieldName = nameof(ISystemNode.Id), ParentFieldName = nameof(ISystemNode.ParentId) };
        private readonly TreeListColumn colName = new TreeListColumn { Name = "colName", FieldName = nameof(ExternalSystemNode.Name), Caption = ResManager.GetString("Nazvanie"), Visible = true };
        private List<ISystemNode> nodes = new List<ISystemNode>();

        public ExternalSystemsTreeXtraUserControl()
        {
            this.treeList.Columns.AddRange(new[] { this.colName, new TreeListColumn { Name = "colType", FieldName = nameof(ExternalSystemNode.Type), Caption = ResManager.Tip, Visible = true } });
            this.Controls.Add(this.treeList);
        }

        /// <summary>
        /// Raised each time the nodes are built anew.
        /// </summary>
        public event Action AfterBuildTree;

        /// <summary>
        /// Styles the tree and builds its nodes as the strategy says.
        /// </summary>
        public void Init(TimexUnitOfWork uow, ITreeListStrategy strategy)
        {
            strategy.SetListStyle(this.treeList, this.colName);
            this.nodes = strategy.CreateNodes().ToList();
            this.treeList.DataSource = this.nodes;
            this.treeList.ExpandAll();
            this.AfterBuildTree?.Invoke();
        }

        public IEnumerable<ExternalSystemNode> GetAllNodes()
        {
            return this.nodes.OfType<ExternalSystemNode>();
        }
    }
}
