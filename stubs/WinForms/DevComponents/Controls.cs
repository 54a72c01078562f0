// Stand-in for DevComponents DotNetBar (commercial, not to be had): its controls, each on the matching
// System.Windows.Forms control, with the style properties kept but not drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Label (DotNetBar LabelX).</summary>
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public bool WordWrap { get; set; }
        public StringAlignment TextLineAlignment { get; set; }

        /// <summary>Horizontal alignment of the text, set on TextAlign.</summary>
        public StringAlignment TextAlignment
        {
            // The getter reads only the middle row of TextAlign and the setter always picks it, so
            // TextLineAlignment has no effect here, unlike DotNetBar's LabelX, which aligns
            // vertically by it.
            get => TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : StringAlignment.Near;
            set => TextAlign = value == StringAlignment.Far ? ContentAlignment.MiddleRight : value == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
        }
    }

    /// <summary>Button (DotNetBar ButtonX).</summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public string Symbol { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImageTextSpacing { get; set; }

        static readonly FieldInfo formErgebnis = typeof(Form).GetField("dialog_result", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly FieldInfo formSchließt = typeof(Form).GetField("closing", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// As on .NET, a modal form closes with the button's DialogResult only after the Click handlers, so a handler
        /// can keep it open by setting the form's DialogResult to None (Mono's Button closes the form before them).
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            DialogResult ergebnis = DialogResult;
            if (form == null || !form.Modal || ergebnis == DialogResult.None || formErgebnis == null || formSchließt == null)
            {
                base.OnClick(e);
                return;
            }
            DialogResult = DialogResult.None;
            formErgebnis.SetValue(form, ergebnis);
            try { base.OnClick(e); }
            finally { DialogResult = ergebnis; }
            if (form.DialogResult != DialogResult.None && !form.IsDisposed && !(bool)formSchließt.GetValue(form))
                form.DialogResult = form.DialogResult;
        }
    }

    /// <summary>Button that opens a colour dialog (DotNetBar ColorPickerButton).</summary>
    public class ColorPickerButton : ButtonX
    {
        public Color SelectedColor { get; set; }
        public Rectangle SelectedColorImageRectangle { get; set; }
        public event EventHandler SelectedColorChanged;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Opens the standard Windows colour dialog, where DotNetBar's ColorPickerButton drops
            // down its own colour palette. SelectedColorChanged fires only when this dialog ends
            // with OK, not when SelectedColor is set in code.
            using (var dialog = new ColorDialog { Color = SelectedColor })
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    SelectedColor = dialog.Color;
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
                }
        }
    }

    /// <summary>Panel (DotNetBar PanelEx).</summary>
    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
    }

    /// <summary>ListBox (DotNetBar ListBoxAdv) holding ListBoxItems.</summary>
    public class ListBoxAdv : ListBox
    {
        public ListBoxAdv() { DisplayMember = "Text"; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public string CheckStateMember { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public event EventHandler ItemClick;
        /// <summary>
        /// Handlers are neither stored nor called, so ItemAdded never fires here, unlike
        /// DotNetBar's ListBoxAdv, which raises it after an item is added.
        /// </summary>
        public event EventHandler ItemAdded { add { } remove { } }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (SelectedItem != null)
                ItemClick?.Invoke(SelectedItem, e);
        }

        Rectangle ziehStart = Rectangle.Empty;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Size größe = SystemInformation.DragSize;
            ziehStart = DragDropSupport && e.Button == MouseButtons.Left && IndexFromPoint(e.Location) >= 0
                ? new Rectangle(e.X - größe.Width / 2, e.Y - größe.Height / 2, größe.Width, größe.Height) : Rectangle.Empty;
        }

        /// <summary>With DragDropSupport an item pulled with the left mouse button is dragged, with itself as the data.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (ziehStart == Rectangle.Empty || ziehStart.Contains(e.Location) || (e.Button & MouseButtons.Left) == 0)
                return;
            int index = IndexFromPoint(ziehStart.X + ziehStart.Width / 2, ziehStart.Y + ziehStart.Height / 2);
            ziehStart = Rectangle.Empty;
            if (index >= 0)
                DoDragDrop(Items[index], DragDropEffects.All);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ziehStart = Rectangle.Empty;
        }
    }

    /// <summary>ToolTip (DotNetBar SuperTooltip): shows header and body text of a SuperTooltipInfo.</summary>
    public class SuperTooltip : ToolTip
    {
        public SuperTooltip() { }
        public SuperTooltip(IContainer container) : base(container) { }
        public string LicenseKey { get; set; }
        public bool Enabled { get => Active; set => Active = value; }
        public int HoverDelayMultiplier { get; set; }

        public void SetSuperTooltip(Component control, SuperTooltipInfo info)
        {
            if (control is Control c)
                SetToolTip(c, info == null ? null : string.Join(Environment.NewLine, new[] { info.HeaderText, info.BodyText, info.FooterText }).Trim());
        }
    }

    /// <summary>The texts of a tooltip (DotNetBar SuperTooltipInfo).</summary>
    public class SuperTooltipInfo
    {
        public string HeaderText, BodyText, FooterText;
        public Image BodyImage, FooterImage;
        public eTooltipColor Color;
        public bool HeaderVisible = true, FooterVisible = true;
        public Size CustomSize;

        public SuperTooltipInfo() { }
        public SuperTooltipInfo(string header, string body, string footer, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = header; BodyText = body; FooterText = footer; BodyImage = bodyImage; FooterImage = footerImage; Color = color;
        }
        public SuperTooltipInfo(string header, string body, string footer, Image bodyImage, Image footerImage, eTooltipColor color, bool headerVisible, bool footerVisible, Size customSize)
            : this(header, body, footer, bodyImage, footerImage, color)
        {
            HeaderVisible = headerVisible; FooterVisible = footerVisible; CustomSize = customSize;
        }
    }

    /// <summary>The application-wide style (DotNetBar StyleManager).</summary>
    public class StyleManager : Component
    {
        public static eStyle Style { get; set; } = eStyle.Office2007Blue;
        public static Color ColorTint { get; set; } = Color.Empty;
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>CheckBox (DotNetBar CheckBoxX).</summary>
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public object CheckValue { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>TextBox (DotNetBar TextBoxX).</summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }
        public string WatermarkText { get; set; }
    }

    /// <summary>ComboBox (DotNetBar ComboBoxEx).</summary>
    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx() { DisplayMember = "Text"; }
        public ElementStyle Border { get; } = new ElementStyle();
        public DropDownButton ButtonDropDown { get; } = new DropDownButton();
        public Color FocusHighlightColor { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public Color DisabledBackColor { get; set; }
        public string WatermarkText { get; set; }

        /// <summary>Draws its items itself in owner-draw mode, in the window colours of its style.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0)
                return;
            bool gewählt = (e.State & DrawItemState.Selected) != 0;
            using (var hintergrund = new SolidBrush(gewählt ? SystemColors.Highlight : SystemColors.Window))
                e.Graphics.FillRectangle(hintergrund, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds,
                gewählt ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>The drop-down button settings of a ComboBoxEx.</summary>
    public class DropDownButton
    {
        public bool ShowUp { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>GroupBox (DotNetBar GroupPanel).</summary>
    public class GroupPanel : GroupBox
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }

    /// <summary>ListView (DotNetBar ListViewEx).</summary>
    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public Color DisabledBackColor { get; set; }
    }

    /// <summary>A label that shows the rating as stars (DotNetBar RatingStar).</summary>
    public class RatingStar : Label
    {
        int rating;
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// Stored only: clicks never change the rating here, whereas DotNetBar's RatingStar lets
        /// the user set it when IsEditable is true.
        /// </summary>
        public bool IsEditable { get; set; }
        public double AverageRating { get; set; }
        public Color TextColor { get; set; }
        public int RatingValue
        {
            get => rating;
            set { rating = Math.Max(0, Math.Min(5, value)); Text = new string('★', rating) + new string('☆', 5 - rating); }
        }
        public eDotNetBarStyle Style { get; set; }
    }

    /// <summary>Label (DotNetBar ReflectionLabel; its text is markup, shown as plain text).</summary>
    public class ReflectionLabel : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>RichTextBox (DotNetBar RichTextBoxEx).</summary>
    public class RichTextBoxEx : RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }
}

namespace DevComponents.Editors
{
    /// <summary>An entry of a ComboBoxEx (DotNetBar ComboItem); the combo box shows its Text.</summary>
    public class ComboItem : Component
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public string Name { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Text;
    }
}
