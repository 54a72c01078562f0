using AufgabenLibrary.Library;
using DevComponents.Editors;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item in der StatusComboBox
    /// </summary>
    internal class StatusComboBoxItem :  ComboItem
    {
        /// <summary>
        /// Der Status des Mitarbeiters
        /// </summary>
        public ChatStatus Status { get; private set; }


        /// <summary>
        /// Initialisiert die Inhalte des Listenelementes
        /// </summary>
        /// <param name="status">Der Status des Mitarbeiters</param>
        /// <param name="text">Der Anzeigetext des Mitarbeiters</param>
        /// <param name="imageIndex">Der Bildindex des Bildes, das bei dem Status dargestellt wird</param>
        public StatusComboBoxItem (ChatStatus status, string text, int imageIndex)
        {
            // The status is kept so the selected entry can be mapped back to it. ImageIndex must
            // lie within the owning combo box's image list to show an icon.
            this.Status        = status;
            this.Text          = text;
            this.ImageIndex    = imageIndex;
        }
    }
}
