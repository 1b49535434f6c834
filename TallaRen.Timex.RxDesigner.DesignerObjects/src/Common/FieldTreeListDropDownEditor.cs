/*
 * A property-grid drop-down that lets the user pick a dotted property path of T from a tree. The
 * top-level properties are added at once. Each property of a reference type other than string gets
 * one empty placeholder child so it shows an expand sign, and on first expansion that placeholder
 * is swapped for the properties of that type. A node's Name holds its full path and its Tag holds
 * its PropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TallaRen.Timex.RxDesigner.Common
{
    /// <summary>
    /// Picks a field path of T from a drop-down tree of its properties (a property's own properties show when it
    /// is expanded); a double click takes the field.
    /// </summary>
    public class FieldTreeListDropDownEditor<T> : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
            // With no editor service, as outside a property grid, the value is returned unchanged.
            if (service == null)
                return value;
            using (var tree = new TreeView { Height = 300 })
            {
                AddFields(tree.Nodes, typeof(T), null);
                tree.BeforeExpand += (sender, e) =>
                {
                    // A placeholder has no Tag, so a first child that has one means this level is
                    // already filled and must not be added twice.
                    if (e.Node.Nodes[0].Tag != null)
                        return;
                    e.Node.Nodes.Clear();
                    // The child paths build on the parent's Name: expanding "Doljnost" gives nodes
                    // named "Doljnost.Name" and so on.
                    AddFields(e.Node.Nodes, ((PropertyDescriptor)e.Node.Tag).PropertyType, e.Node.Name);
                };
                string field = null;
                tree.NodeMouseDoubleClick += (sender, e) =>
                {
                    field = e.Node.Name;
                    service.CloseDropDown();
                };
                service.DropDownControl(tree);
                // Closing the drop-down without a double click leaves field null, so the old value
                // is kept.
                return field ?? value;
            }
        }

        static void AddFields(TreeNodeCollection nodes, Type type, string parentPath)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
            {
                if (!property.IsBrowsable)
                    continue;
                var node = nodes.Add(parentPath == null ? property.Name : parentPath + "." + property.Name, property.DisplayName);
                node.Tag = property;
                if (!property.PropertyType.IsValueType && property.PropertyType != typeof(string))
                    node.Nodes.Add(string.Empty);
            }
        }
    }
}
