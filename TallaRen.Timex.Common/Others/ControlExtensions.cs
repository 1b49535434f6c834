using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Common.Others
{
    public static class ControlExtensions
    {
        /// <summary>
        /// The object a tree list node shows, when it is a T.
        /// </summary>
        public static T GetData<T>(this TreeListNode node)
            where T : class
        {
            return node?.TreeList.GetDataRecordByNode(node) as T;
        }

        /// <summary>
        /// Gives each row of the grid the display name of its property of T, in the current language.
        /// </summary>
        public static void SetupUI<T>(this PropertyGridControl grid)
        {
            foreach (var row in AllRows(grid.Rows).Where(row => !string.IsNullOrEmpty(row.Properties.FieldName)))
            {
                var name = typeof(T).GetProperty(row.Properties.FieldName)?.GetCustomAttributes(typeof(DXDisplayNameAttribute), true)
                    .Cast<DXDisplayNameAttribute>().FirstOrDefault();
                if (name != null)
                {
                    row.Properties.Caption = ResManager.GetString(name.ResourceName) ?? name.DisplayName;
                }
            }
        }

        /// <summary>
        /// The editor's Delete button clears its value.
        /// </summary>
        public static void NullifyBaseEditValue(this BaseEdit edit, EditorButton button)
        {
            if (edit != null && button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
        }

        /// <summary>
        /// Holds the tree list's redraw until disposed.
        /// </summary>
        public static IDisposable CreateUpdater(this TreeList treeList)
        {
            treeList.BeginUpdate();
            return new Updater(treeList.EndUpdate);
        }

        private static IEnumerable<BaseRow> AllRows(IEnumerable<BaseRow> rows)
        {
            return rows.SelectMany(row => new[] { row }.Concat(AllRows(row.ChildRows)));
        }

        private sealed class Updater : IDisposable
        {
            private readonly Action end;

            public Updater(Action end)
            {
                this.end = end;
            }

            public void Dispose() => this.end();
        }
    }
}
