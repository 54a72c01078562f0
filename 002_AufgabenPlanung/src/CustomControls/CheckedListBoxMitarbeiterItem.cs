using AufgabenLibrary.Library;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item der CheckedListBox für den Mitarbeiter
    /// </summary>
    public class CheckedListBoxMitarbeiterItem
    {
        /// <summary>
        /// Der gebundene Mitarbeiter
        /// </summary>
        public Mitarbeiter DieserMitarbeiter { get; private set; }

        /// <summary>
        /// Der Name des Mitarbeiters
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Der dargestellte Text im Steuerelement
        /// </summary>
        public string Text { get; private set; }


        /// <summary>
        /// Initialisiert das Item
        /// </summary>
        /// <param name="DieserMitarbeiter">Der Mitarbeiter</param>
        public CheckedListBoxMitarbeiterItem (Mitarbeiter DieserMitarbeiter)
        {
            this.DieserMitarbeiter = DieserMitarbeiter;

            // Name and Text both take USERNAME. A null employee throws NullReferenceException
            // here.
            this.Name = DieserMitarbeiter.USERNAME;
            this.Text = DieserMitarbeiter.USERNAME;
        }


        /// <summary>
        /// Without a DisplayMember, the list box shows what ToString returns, which here is the
        /// username.
        /// </summary>
        public override string ToString ()
        {
            return this.Text;
        }
    }
}
