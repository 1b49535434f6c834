// Stand-in for DevExpress XtraBars: bar items and a ribbon, shown as a plain tool strip with a button per item linked
// in the ribbon's page groups. A click on a button (or PerformClick) raises the item's ItemClick.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem
    {
        public string Name { get; set; }

        public int Id { get; set; }

        public Guid CategoryGuid { get; set; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                Changed?.Invoke();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Changed?.Invoke();
            }
        }

        public Image Glyph { get; set; }

        public Image LargeGlyph { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (enabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            }
        }

        internal event Action Changed;

        private string caption;
        private bool enabled = true;
    }

    public class BarButtonItem : BarItem
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupItemLinkCollection : Collection<BarItem>
    {
    }

    public class RibbonPageGroup
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public bool AllowTextClipping { get; set; } = true;

        public bool ShowCaptionButton { get; set; } = true;

        public RibbonPageGroupItemLinkCollection ItemLinks { get; } = new RibbonPageGroupItemLinkCollection();
    }

    public class RibbonPageGroupCollection : ItemCollection<RibbonPageGroup>
    {
    }

    public class RibbonPage
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
    }

    public class RibbonPageCollection : ItemCollection<RibbonPage>
    {
    }

    public class RibbonBarItems : ItemCollection<BarItem>
    {
    }

    /// <summary>
    /// A tool strip at the top of its parent with a button for each item linked in a group of a page.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 32;
            strip.Dock = DockStyle.Fill;
            Controls.Add(strip);
        }

        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();

        public RibbonBarItems Items { get; } = new RibbonBarItems();

        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowItems();
        }

        /// <summary>
        /// Buttons are built only here, once, when the control is created, so pages, groups or item
        /// links added afterwards never appear in this stub, unlike a DevExpress ribbon, which
        /// shows changes to its pages and links at run time.
        /// </summary>
        private void ShowItems()
        {
            strip.Items.Clear();
            foreach (var item in Pages.SelectMany(page => page.Groups).SelectMany(group => group.ItemLinks).Distinct())
            {
                var button = new ToolStripButton(item.Caption, item.LargeGlyph ?? item.Glyph) { Enabled = item.Enabled };
                button.Click += (sender, e) => item.PerformClick();
                item.Changed += () =>
                {
                    button.Text = item.Caption;
                    button.Enabled = item.Enabled;
                };
                strip.Items.Add(button);
            }
        }

        private readonly ToolStrip strip = new ToolStrip();
    }
}
