using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using AufgabenLibrary.Library;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die Mitarbeiterklasse für das Personaleditor-ListView
    /// </summary>
    [Serializable]
    public class PersonalListViewItem : ListViewItem
    {
        /// <summary>
        /// Der gebundene Mitarbeiter
        /// </summary>
        public AufgabenLibrary.Library.Mitarbeiter dieserMitarbeiter { get; private set; }


        /// <summary>
        /// Initialisiert WorkItem und bindet daran einen Mitarbeiter
        /// </summary>
        /// <param name="dieserMitarbeiter">Mitarbeiter</param>
        public PersonalListViewItem (Mitarbeiter dieserMitarbeiter)
        {
            this.dieserMitarbeiter = dieserMitarbeiter;
        }

        /// <summary>
        /// Hinzufügen von Serialisierung zur Klasse
        /// </summary>
        /// <param name="info">Serialisierungsinfos</param>
        /// <param name="context">streaming context</param>
        protected PersonalListViewItem (SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The key "dieserMitarbeiter" must match the one written in Serialize, or restoring
            // the employee fails.
            dieserMitarbeiter = (Mitarbeiter) info.GetValue("dieserMitarbeiter", typeof (Mitarbeiter));
        }

        /// <summary>
        /// Speichern der Daten für die Serialisierung
        /// </summary>
        /// <param name="info">Info</param>
        /// <param name="context">Kontext</param>
        protected override void Serialize (SerializationInfo info, StreamingContext context)
        {
            // Mitarbeiter must be serializable for this value to be stored. base.Serialize then
            // adds the item's own list view data.
            info.AddValue("dieserMitarbeiter", dieserMitarbeiter);
            base.Serialize(info, context);
        }
    }
}
