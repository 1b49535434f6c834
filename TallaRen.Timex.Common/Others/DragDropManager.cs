using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace TallaRen.Timex.Common.Others
{
    /// <summary>
    /// Drag and drop of the nodes of a tree list, by the rules of a derived class: whether a node may
    /// be dragged, where it may be dropped, what a drop does and what follows the drag.
    /// </summary>
    public abstract class DragDropManager : IDisposable
    {
        protected DragDropManager(TreeList treeList)
        {
            this.TreeList = treeList;
            this.TreeList.BeforeDragNode += this.BeforeDragNode;
            this.TreeList.AfterDragNode += this.AfterDragNode;
            this.TreeList.DragOver += this.DragOver;
            this.TreeList.DragDrop += this.DragDrop;
        }

        protected TreeList TreeList { get; }

        protected virtual void BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
        }

        protected virtual void AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
        }

        protected virtual void DragDrop(object sender, DragEventArgs e)
        {
        }

        protected virtual bool AllowDropNode(DXDragEventArgs args)
        {
            return true;
        }

        public void Dispose()
        {
            this.TreeList.BeforeDragNode -= this.BeforeDragNode;
            this.TreeList.AfterDragNode -= this.AfterDragNode;
            this.TreeList.DragOver -= this.DragOver;
            this.TreeList.DragDrop -= this.DragDrop;
        }

        private void DragOver(object sender, DragEventArgs e)
        {
            e.Effect = this.AllowDropNode(e.GetDXDragEventArgs(this.TreeList)) ? DragDropEffects.Move : DragDropEffects.None;
        }
    }
}
