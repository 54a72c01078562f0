namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die MitarbeiterIDComboBox
    /// </summary>
    class MitarbeiterIdComboBoxItem : System.Windows.Forms.Control
    {
        /// <summary>
        /// Die UserID des Mitarbeiters
        /// </summary>
        public int UserId { get; private set; }


        /// <summary>
        /// Initialisiert die ComboBoxInhalte
        /// </summary>
        /// <param name="userID">Die UserID des Mitarbeiters</param>
        /// <param name="username">Der Nachname, Vorname des Mitarbeiters</param>
        public MitarbeiterIdComboBoxItem (int userID, string username)
        {
            this.UserId = userID;
            // The name goes into the inherited Control.Text, since this item derives from Control
            // rather than a plain object.
            this.Text = username;
        }
    }
}
