using AufgabenLibrary.Library;
using DevComponents.DotNetBar;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das Item in der Listbox für die Mitarbeiter
    /// </summary>
    class MitarbeiterListBoxItem : ListBoxItem
    {
        /// <summary>
        /// Der gebundene Mitarbeiter
        /// </summary>
        public Mitarbeiter DieserMitarbeiter { get; private set; }


        /// <summary>
        /// Initialisiert das Listbox-Item und den Mitarbeiter
        /// </summary>
        /// <param name="DieserMitarbeiter">Der Mitarbeiter</param>
        public MitarbeiterListBoxItem (Mitarbeiter DieserMitarbeiter)
        {
            this.DieserMitarbeiter = DieserMitarbeiter;
            // The list box shows the username as Text. A null employee throws
            // NullReferenceException here, before anything is shown.
            this.Text = DieserMitarbeiter.USERNAME;
        }
    }
}
