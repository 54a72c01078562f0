/*
 * Gives a combo box a dark color scheme. The constructor sets this state table's own border,
 * background and expand-text colors, then takes the color tables of the global renderer and
 * changes the drop-down and hover backgrounds of its combo box table and the hover colors of its
 * first button-item table. Those tables belong to the shared renderer, not to this instance.
 */
using System.Drawing;
using DevComponents.DotNetBar.Rendering;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die dunkle ComboBox
    /// </summary>
    class DarkComboBoxColorTable : Office2007ComboBoxStateColorTable
    {
        /// <summary>
        /// Initialisiert die Werte für das Grundgerüst der ComboBox
        /// </summary>
        public DarkComboBoxColorTable()
        {
            this.Border     = Color.FromArgb(76, 76, 88);
            this.Background = Color.FromArgb(45, 45, 48);
            this.ExpandText = Color.White;

            // The cast throws InvalidCastException unless GlobalManager.Renderer is an
            // Office2007Renderer, so that renderer must be active before this constructor runs.
            Office2007ColorTable ctab = ((Office2007Renderer)GlobalManager.Renderer).ColorTable;
            Office2007ButtonItemColorTable buttonitemColorTable = ctab.ButtonItemColors[0];
            Office2007ComboBoxColorTable colorTable = ctab.ComboBox;

            colorTable.DroppedDown.Background  = Color.FromArgb(76, 76, 88);
            colorTable.MouseOver.Background    = Color.FromArgb(76, 76, 88);
            // Both gradient ends use the same color, so the hover background is a flat fill.
            buttonitemColorTable.MouseOver.Background = new LinearGradientColorTable(Color.FromArgb(45, 45, 48), Color.FromArgb(45, 45, 48));
            buttonitemColorTable.MouseOver.Text = Color.White;
            buttonitemColorTable.MouseOver.InnerBorder = new LinearGradientColorTable(Color.FromArgb(45, 45, 48), Color.FromArgb(45, 45, 48));
        }
    }
}
