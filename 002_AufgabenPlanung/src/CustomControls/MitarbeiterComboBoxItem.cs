using AufgabenLibrary.Library;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item der ComboBox für den Mitarbeiter
    /// </summary>
    class MitarbeiterComboBoxItem
    {
        /// <summary>
        /// Der gebundene Mitarbeiter
        /// </summary>
        public Mitarbeiter dieserMitarbeiter { get; private set; }
        
        /// <summary>
        /// Der dargestellte Text im Steuerelement
        /// </summary>
        public string Text { get; set; }


        /// <summary>
        /// Initialisiert das Item
        /// </summary>
        /// <param name="dieserMitarbeiter">Der Mitarbeiter</param>
        public MitarbeiterComboBoxItem (Mitarbeiter dieserMitarbeiter)
        {
            this.dieserMitarbeiter = dieserMitarbeiter;
            // Text starts as the username but stays settable, while the bound employee cannot
            // change. A null employee throws here.
            this.Text = dieserMitarbeiter.USERNAME;
        }
    }
}
