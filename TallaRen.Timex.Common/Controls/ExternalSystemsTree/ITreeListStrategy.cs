using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace TallaRen.Timex.Common.Controls.ExternalSystemsTree
{
    /// <summary>
    /// What a screen makes of the external systems tree: the nodes it lists and how the tree looks.
    /// </summary>
    public interface ITreeListStrategy : IDisposable
    {
        IEnumerable<ISystemNode> CreateNodes();

        void SetListStyle(TreeList treeList, TreeListColumn colName);
    }
}
