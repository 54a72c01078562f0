// Stand-in for DevComponents DotNetBar (commercial, not to be had): the colour tables of its renderer.
// They hold values; the stand-in controls draw as their WinForms base controls do.
using System.Collections.Generic;
using System.Drawing;

namespace DevComponents.DotNetBar.Rendering
{
    public class LinearGradientColorTable
    {
        public Color Start, End;
        public LinearGradientColorTable() { }
        public LinearGradientColorTable(Color start, Color end) { Start = start; End = end; }
    }

    public class Office2007ComboBoxStateColorTable
    {
        public Color Border { get; set; }
        public Color Background { get; set; }
        public Color ExpandText { get; set; }
    }

    public class Office2007ComboBoxColorTable
    {
        public Office2007ComboBoxStateColorTable Default { get; set; } = new Office2007ComboBoxStateColorTable();
        public Office2007ComboBoxStateColorTable DroppedDown { get; set; } = new Office2007ComboBoxStateColorTable();
        public Office2007ComboBoxStateColorTable MouseOver { get; set; } = new Office2007ComboBoxStateColorTable();
    }

    public class Office2007ButtonItemStateColorTable
    {
        public LinearGradientColorTable Background { get; set; } = new LinearGradientColorTable();
        public LinearGradientColorTable InnerBorder { get; set; } = new LinearGradientColorTable();
        public Color Text { get; set; }
    }

    public class Office2007ButtonItemColorTable
    {
        public Office2007ButtonItemStateColorTable Default { get; set; } = new Office2007ButtonItemStateColorTable();
        public Office2007ButtonItemStateColorTable MouseOver { get; set; } = new Office2007ButtonItemStateColorTable();
    }

    public class Office2007ColorTable
    {
        /// <summary>
        /// Starts with one empty entry, where DotNetBar fills this list for each button colour
        /// scheme, so an index past the first fails here.
        /// </summary>
        public List<Office2007ButtonItemColorTable> ButtonItemColors { get; } = new List<Office2007ButtonItemColorTable> { new Office2007ButtonItemColorTable() };
        public Office2007ComboBoxColorTable ComboBox { get; } = new Office2007ComboBoxColorTable();
    }

    public class BaseRenderer { }

    public class Office2007Renderer : BaseRenderer
    {
        public Office2007ColorTable ColorTable { get; set; } = new Office2007ColorTable();
    }

    public static class GlobalManager
    {
        public static BaseRenderer Renderer { get; set; } = new Office2007Renderer();
    }
}
