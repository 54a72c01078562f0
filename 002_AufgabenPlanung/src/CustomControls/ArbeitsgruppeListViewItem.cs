using AufgabenLibrary.Library;
using System.Windows.Forms;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Das ListView-Item für die Arbeitsgruppe
    /// </summary>
    class ArbeitsgruppeListViewItem : ListViewItem
    {
        /// <summary>
        /// Die an das Item gebundene Gruppe
        /// </summary>
        public Arbeitsgruppe dieseGruppe { get; private set; }


        /// <summary>
        /// Initialisiert die Zuordnung von Item und Gruppe
        /// </summary>
        /// <param name="dieseGruppe">Die gebundene Gruppe</param>
        public ArbeitsgruppeListViewItem (Arbeitsgruppe dieseGruppe)
        {
            // The group is fixed at construction, and the private setter keeps it from being
            // swapped later. A null group is stored as given.
            this.dieseGruppe = dieseGruppe;
        }
    }
}
