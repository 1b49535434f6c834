// Stand-in for DevExpress XtraLayout: a control that places the controls of its layout items where the designer put
// them (item locations within their group, scaled to the control's size), a caption beside a control whose item shows
// its text. An item set to LayoutVisibility.Never hides its control, and the visible items beside and below it take
// its room: each stretches left and up to its nearest visible neighbour, and right and down to the group's edge when
// nothing visible stands there.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility
    {
        Always,
        Never,
        OnlyInCustomization,
        OnlyInRuntime
    }

    public struct Padding
    {
        public Padding(int all)
            : this(all, all, all, all)
        {
        }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        SupportHorzAlignment,
        Custom
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public abstract class BaseLayoutItem : ISupportInitialize
    {
        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                Relayout();
            }
        }

        public bool TextVisible
        {
            get { return textVisible; }
            set
            {
                textVisible = value;
                Relayout();
            }
        }

        public string CustomizationFormText { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public Size MinSize { get; set; }

        public Size MaxSize { get; set; }

        public Size TextSize { get; set; }

        public SizeConstraintsType SizeConstraintsType { get; set; }

        public Padding Padding { get; set; } = new Padding(2);

        public bool AllowHotTrack { get; set; }

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Relayout();
            }
        }

        internal LayoutControlGroup Parent { get; set; }

        internal virtual LayoutControl Owner => Parent?.Owner;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal bool IsVisible => visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization;

        protected void Relayout()
        {
            Owner?.PerformLayout();
        }

        private string text = "";
        private bool textVisible = true;
        private LayoutVisibility visibility;
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                Relayout();
            }
        }

        private Control control;
    }

    /// <summary>
    /// Takes room but draws nothing and can't be dragged here; in DevExpress the user drags a
    /// splitter item to resize the items beside it.
    /// </summary>
    public class SplitterItem : BaseLayoutItem
    {
    }

    public class LayoutGroupItemCollection : ItemCollection<BaseLayoutItem>
    {
        internal LayoutGroupItemCollection(LayoutControlGroup group)
        {
            this.group = group;
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Parent = group;
            base.InsertItem(index, item);
        }

        private readonly LayoutControlGroup group;
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items { get; }

        public bool GroupBordersVisible { get; set; } = true;

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;

        internal override LayoutControl Owner => owner ?? base.Owner;

        internal LayoutControl OwnerControl
        {
            set { owner = value; }
        }

        private LayoutControl owner;
    }

    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                root = value;
                if (value != null)
                {
                    value.OwnerControl = this;
                }

                PerformLayout();
            }
        }

        /// <summary>
        /// Nothing reads this here, so no customization menu or form ever opens. In DevExpress,
        /// true lets the user open them at runtime.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null || root.Size.Width <= 0 || root.Size.Height <= 0)
            {
                return;
            }

            var scale = new SizeF(ClientSize.Width / (float)root.Size.Width, ClientSize.Height / (float)root.Size.Height);
            Arrange(root, new Rectangle(Point.Empty, ClientSize), true, scale);
        }

        private void Arrange(LayoutControlGroup group, Rectangle bounds, bool visible, SizeF scale)
        {
            var padding = group.Padding;
            var caption = group.GroupBordersVisible && group.TextVisible && group != root ? 20 : 0;
            Show(group, visible && caption > 0, new Rectangle(bounds.X + padding.Left, bounds.Y, bounds.Width, caption));
            var area = new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top + caption,
                bounds.Width - padding.Left - padding.Right, bounds.Height - padding.Top - padding.Bottom - caption);
            var placed = group.Items.ToDictionary(item => item, item => new Rectangle(
                area.X + (int)(item.Location.X * scale.Width), area.Y + (int)(item.Location.Y * scale.Height),
                (int)(item.Size.Width * scale.Width), (int)(item.Size.Height * scale.Height)));
            var shown = group.Items.Where(item => visible && item.IsVisible).ToList();
            foreach (var item in group.Items)
            {
                var rectangle = shown.Contains(item) ? Stretch(placed[item], shown.Where(other => other != item).Select(other => placed[other]).ToList(), area)
                    : placed[item];
                if (item is LayoutControlGroup inner)
                {
                    Arrange(inner, rectangle, shown.Contains(item), scale);
                }
                else if (item is LayoutControlItem controlItem)
                {
                    Place(controlItem, rectangle, shown.Contains(item));
                }
            }
        }

        private static Rectangle Stretch(Rectangle rectangle, List<Rectangle> others, Rectangle area)
        {
            var beside = others.Where(other => other.Top < rectangle.Bottom && other.Bottom > rectangle.Top).ToList();
            var left = beside.Where(other => other.Right <= rectangle.Left).Select(other => other.Right).DefaultIfEmpty(area.Left).Max();
            var right = beside.Any(other => other.Left >= rectangle.Right) ? rectangle.Right : area.Right;
            var over = others.Where(other => other.Left < rectangle.Right && other.Right > rectangle.Left).ToList();
            var top = over.Where(other => other.Bottom <= rectangle.Top).Select(other => other.Bottom).DefaultIfEmpty(area.Top).Max();
            var bottom = over.Any(other => other.Top >= rectangle.Bottom) ? rectangle.Bottom : area.Bottom;
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        private void Place(LayoutControlItem item, Rectangle rectangle, bool visible)
        {
            var padding = item.Padding;
            rectangle = Rectangle.FromLTRB(rectangle.Left + padding.Left, rectangle.Top + padding.Top,
                rectangle.Right - padding.Right, rectangle.Bottom - padding.Bottom);
            var captionWidth = item.TextVisible && !string.IsNullOrEmpty(item.Text)
                ? Math.Max(item.TextSize.Width, TextRenderer.MeasureText(item.Text, Font).Width) + 5 : 0;
            Show(item, visible && captionWidth > 0, new Rectangle(rectangle.X, rectangle.Y, captionWidth, Math.Min(rectangle.Height, 20)));
            if (item.Control == null)
            {
                return;
            }

            if (item.Control.Parent != this)
            {
                Controls.Add(item.Control);
            }

            item.Control.Visible = visible;
            item.Control.Bounds = Rectangle.FromLTRB(rectangle.Left + captionWidth, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        private void Show(BaseLayoutItem item, bool visible, Rectangle bounds)
        {
            Label label;
            if (!captions.TryGetValue(item, out label))
            {
                if (!visible)
                {
                    return;
                }

                captions[item] = label = new Label { AutoEllipsis = true };
                Controls.Add(label);
            }

            label.Text = item.Text;
            label.Visible = visible;
            label.Bounds = bounds;
        }

        private readonly Dictionary<BaseLayoutItem, Label> captions = new Dictionary<BaseLayoutItem, Label>();
        private LayoutControlGroup root;
    }
}
