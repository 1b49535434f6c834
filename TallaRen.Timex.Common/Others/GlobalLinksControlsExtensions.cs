using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace TallaRen.Timex.Common.Others
{
    public static class GlobalLinksControlsExtensions
    {
        /// <summary>
        /// Gives a ribbon button its caption and, when given, its glyphs (else it keeps those it has).
        /// </summary>
        public static void SetupRibbonButtonUI(this BarButtonItem button, string caption, Image glyph, Image largeGlyph)
        {
            button.Caption = caption;
            button.Glyph = glyph ?? button.Glyph;
            button.LargeGlyph = largeGlyph ?? button.LargeGlyph;
        }

        /// <summary>
        /// Runs the operation on every node of the tree, children after their parent.
        /// </summary>
        public static void NodesDoOperation(this TreeList treeList, Action<TreeListNode> operation)
        {
            treeList.NodesIterator.DoOperation(operation);
        }

        /// <summary>
        /// Shows that some of the node's children are checked; a missing node (the parent of a top node) is left
        /// alone.
        /// </summary>
        public static void SetIndeterminateState(this TreeListNode node)
        {
            if (node != null)
            {
                node.CheckState = CheckState.Indeterminate;
            }
        }
    }
}
