using System;

namespace AufgabenLibrary.Library
{
    /// <summary>
    /// Stellt den Online-Status eines Benutzers im Chat dar.
    /// </summary>
    [Serializable]
    public enum ChatStatus
    {
        /// <summary>
        /// Der Benutzer ist verfügbar.
        /// </summary>
        Verfügbar,

        /// <summary>
        /// Der Benutzer ist abwesend.
        /// </summary>
        Abwesend,

        /// <summary>
        /// Der Benutzer ist offline.
        /// </summary>
        Offline
    }

    /// <summary>
    /// Beschreibt einen Kunden.
    /// </summary>
    public interface IKunde
    {
        /// <summary>
        /// Gets or sets die alte Kundennummer.
        /// </summary>
        string AlteKundennummer { get; set; }

        /// <summary>
        /// Gets or sets die Kundennummer.
        /// </summary>
        string Kundennummer { get; set; }

        /// <summary>
        /// Gets or sets den Kundennamen.
        /// </summary>
        string Kundenname { get; set; }

        /// <summary>
        /// Gets or sets den Ansprechpartner.
        /// </summary>
        string Ansprechpartner { get; set; }

        /// <summary>
        /// Gets or sets den Ort.
        /// </summary>
        string Ort { get; set; }

        /// <summary>
        /// Gets or sets die Strasse.
        /// </summary>
        string Strasse { get; set; }

        /// <summary>
        /// Gets or sets die Postleitzahl.
        /// </summary>
        string Postleitzahl { get; set; }

        /// <summary>
        /// Gets or sets das Land.
        /// </summary>
        string Land { get; set; }

        /// <summary>
        /// Gets or sets die Telefonnummer.
        /// </summary>
        string Telefonnummer { get; set; }
    }
}
