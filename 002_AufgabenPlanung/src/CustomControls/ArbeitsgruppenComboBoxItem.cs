namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item der ComboBox für die Arbeitsgruppe
    /// </summary>
    class ArbeitsgruppenComboBoxItem
    {
        /// <summary>
        /// Die Arbeitsgruppen-ID
        /// </summary>
        public int GRUPPEN_ID { get; private set; }
        
        /// <summary>
        /// Der Name der Arbeitsgruppe
        /// </summary>
        public string GRUPPEN_NAME { get; private set; }

        /// <summary>
        /// Der Text direkt in der Combobox
        /// </summary>
        public string Text
        {
            // Text always mirrors GRUPPEN_NAME, so the shown name and the stored name cannot drift
            // apart; a null name gives null text.
            get
            {
                return this.GRUPPEN_NAME;
            }
        }


        /// <summary>
        /// Initialisiert die Parameter im Item
        /// </summary>
        /// <param name="GRUPPEN_ID">Die Arbeitsgruppen-ID</param>
        /// <param name="GRUPPEN_NAME">Der Name der Arbeitsgruppe</param>
        public ArbeitsgruppenComboBoxItem (int GRUPPEN_ID, string GRUPPEN_NAME)
        {
            // ID and name are fixed after construction, and nothing checks that the ID belongs to
            // the name.
            this.GRUPPEN_ID   = GRUPPEN_ID;
            this.GRUPPEN_NAME = GRUPPEN_NAME;
        }
    }
}
