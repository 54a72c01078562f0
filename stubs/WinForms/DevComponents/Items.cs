// Stand-in for DevComponents DotNetBar (commercial, not to be had): items of toolbars, status bars, tab strips and
// list boxes, on System.Windows.Forms.ToolStripLabel; the Metro form, toolbar and status bar; the tab control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>An item that shows text and image (DotNetBar BaseItem) as a ToolStripStatusLabel.</summary>
    public class BaseItem : ToolStripStatusLabel
    {
        public string GlobalName { get; set; }
        public bool GlobalItem { get; set; }
        public SubItemsCollection SubItems { get; } = new SubItemsCollection();
        public override string ToString() => Text;
    }

    /// <summary>The sub items of an item or the tabs of a tab control.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        public event EventHandler Changed;
        public void AddRange(BaseItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }
        protected override void InsertItem(int index, BaseItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Label of a status bar (DotNetBar LabelItem).</summary>
    public class LabelItem : BaseItem
    {
        public eBorderSide BorderSide { get; set; }
        public bool Stretch { get => Spring; set => Spring = value; }

        /// <summary>Horizontal alignment of the text, set on TextAlign.</summary>
        public StringAlignment TextAlignment
        {
            get => TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : StringAlignment.Near;
            set => TextAlign = value == StringAlignment.Far ? ContentAlignment.MiddleRight : value == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
        }
    }

    /// <summary>Button of a toolbar (DotNetBar ButtonItem).</summary>
    public class ButtonItem : BaseItem
    {
        public bool Checked { get; set; }
        public eButtonColor ColorTable { get; set; }
        public eImagePosition ImagePosition { get; set; }
    }

    /// <summary>Toolbar button that picks a colour (DotNetBar ColorPickerDropDown).</summary>
    public class ColorPickerDropDown : ButtonItem
    {
        public Color SelectedColor { get; set; }
        public event EventHandler SelectedColorChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = SelectedColor })
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SelectedColor = dialog.Color;
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
                }
        }
    }

    /// <summary>Entry of a ListBoxAdv (DotNetBar ListBoxItem); the list box shows its Text.</summary>
    public class ListBoxItem : BaseItem
    {
        public bool IsSelected { get; set; }
        public void SetIsSelected(bool selected, eEventSource source) { IsSelected = selected; }
        public Color TextColor { get => ForeColor; set => ForeColor = value; }
    }

    /// <summary>A tab of a SuperTabControl (DotNetBar SuperTabItem): its Text is the title of the attached panel.</summary>
    public class SuperTabItem : BaseItem
    {
        bool sichtbar = true;
        internal SuperTabControl Owner;
        public Control AttachedControl { get; set; }

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; if (AttachedControl != null) AttachedControl.Text = value; }
        }

        public new bool Visible
        {
            get => sichtbar;
            set { sichtbar = value; Owner?.OrdneTabs(); }
        }
    }

    /// <summary>The page of a SuperTabControl (DotNetBar SuperTabControlPanel) as a TabPage.</summary>
    public class SuperTabControlPanel : TabPage
    {
        public Color CanvasColor { get; set; }
        public SuperTabItem TabItem { get; set; }
    }

    /// <summary>TabControl (DotNetBar SuperTabControl): shows the panels of its visible Tabs in their order.</summary>
    public class SuperTabControl : TabControl, ISupportInitialize
    {
        public SuperTabControl() { Tabs.Changed += (s, e) => OrdneTabs(); }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public SubItemsCollection Tabs { get; } = new SubItemsCollection();
        public bool ReorderTabsEnabled { get; set; }
        public int SelectedTabIndex { get => SelectedIndex; set { if (value < TabCount) SelectedIndex = value; } }
        public eTabStripAlignment TabAlignment { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { OrdneTabs(); }

        internal void OrdneTabs()
        {
            foreach (var item in Tabs)
                if (item is SuperTabItem tab)
                {
                    tab.Owner = this;
                    if (tab.AttachedControl is TabPage seite)
                    {
                        seite.Text = tab.Text;
                        TabPages.Remove(seite);
                        if (tab.Visible)
                            TabPages.Add(seite);
                    }
                }
        }
    }

    /// <summary>The control box of a SuperTabControl; not drawn.</summary>
    public class SuperTabControlBox : BaseItem
    {
        public BaseItem CloseBox { get; } = new BaseItem();
        public BaseItem MenuBox { get; } = new BaseItem();
    }
}

namespace DevComponents.DotNetBar.Metro
{
    /// <summary>Form (DotNetBar MetroForm).</summary>
    public class MetroForm : Form
    {
        public int BottomLeftCornerSize { get; set; }
        public int BottomRightCornerSize { get; set; }
        public int TopLeftCornerSize { get; set; }
        public int TopRightCornerSize { get; set; }
    }

    /// <summary>ToolStrip (DotNetBar MetroToolbar).</summary>
    public class MetroToolbar : ToolStrip
    {
        public bool ExpandButtonVisible { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>StatusStrip (DotNetBar MetroStatusBar).</summary>
    public class MetroStatusBar : StatusStrip
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public int ItemSpacing { get; set; }
        public bool ResizeHandleVisible { get => SizingGrip; set => SizingGrip = value; }

        /// <summary>Draws BackgroundStyle.BackColor (fading to BackColor2) where the code sets it, as the bar does.</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackgroundStyle.BackColor.IsEmpty || ClientRectangle.Height == 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            var bis = BackgroundStyle.BackColor2.IsEmpty ? BackgroundStyle.BackColor : BackgroundStyle.BackColor2;
            using (var pinsel = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, BackgroundStyle.BackColor, bis, 90f))
                e.Graphics.FillRectangle(pinsel, ClientRectangle);
        }
    }
}
