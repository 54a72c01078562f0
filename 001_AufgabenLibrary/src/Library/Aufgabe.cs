/*
 * Serializable data object for one task, holding its texts, schedule, assignment, progress,
 * repetition and project links, plus a copy constructor that clones it field by field. Most
 * properties are plain storage, but a few setters enforce rules. The assignment type must be U or
 * G, progress is clamped to 0–100, repetition falls back to 0 when it is not a defined
 * AufgabenWiederholung value, and importance must lie between 1 and 5. Switching EnableRtfText off
 * also clears the RTF description. Values such as ANLAGE_DATUM, ERLEDIGT_AM, LASTCHANGE and
 * PROJEKT_ID can only be set from derived types; A_NR can also be set from within the library.
 */
using System;
using System.Collections.Generic;

namespace AufgabenLibrary.Library
{
    /// <summary>
    /// Beschreibt eine allgemeine Aufgabe bzw. Task.
    /// </summary>
    [Serializable]
    public class Aufgabe
    {
        /// <summary>
        /// Wird auf true gesetzt, wenn diese Aufgabe die ist, die momentan im Client überarbeiten wird, verwendet.
        /// </summary>
        protected bool IstAktiveAufgabe = false;

        /// <summary>
        /// Backing value of ERLEDIGT_PROZENT. It starts at 0 and is only written through the
        /// clamping setter.
        /// </summary>
        private int _ERLEDIGT_PROZENT;

        /// <summary>
        /// Gets die eindeutige ID dieser Aufgabe.
        /// </summary>
        /// <value>
        /// Die eindeutige ID dieser Aufgabe.
        /// </value>
        public long A_NR { get; protected internal set; }

        /// <summary>
        /// Gets or sets der Titel der Aufgabe.
        /// </summary>
        public string TITEL { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets die Beschreibung für den Mitarbeiter, der die Aufgab übernommen hat.
        /// </summary>
        public string BESCHREIBUNG { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets die RTF-Kodierte Beschreibung für den Mitarbeiter, der die Aufgab übernommen hat.
        /// </summary>
        public string BESCHREIBUNG_RTF { get; set; } = string.Empty;

        /// <summary>
        /// Gets die User-ID des Benutzers, der die Aufgabe angelegt hat.
        /// </summary>
        /// <value>
        /// Die Anlage userid.
        /// </value>
        public int ANLAGE_USERID { get; set; }

        /// <summary>
        /// Gets das Datum der Aufgabenanlage.
        /// <para>Hinweis: Gibt die Zeit als UTC zurück.</para>
        /// </summary>
        /// <value>
        /// Das Datum der Aufgabenanlage.
        /// </value>
        public DateTime ANLAGE_DATUM { get; protected set; }

        /// <summary>
        /// Gets or sets das Datum, wann der ausführende Mitarbeiter mit der Aufgabe beginnen kann.
        /// </summary>
        /// <value>
        /// Die Aufgabe start.
        /// </value>
        public DateTime AUFGABE_START { get; set; }

        /// <summary>
        /// Gets or sets das Datum, an welchem die Aufgab fällig sein soll.
        /// </summary>
        public DateTime AUFGABE_FAELLIG { get; set; }

        /// <summary>
        /// Gets or sets die Zeit in Stunden, die der produzierende Mitarbeiter für die Aufgabe benötigt.
        /// </summary>
        public float AUFGABE_DAUER { get; set; }

        /// <summary>
        /// Gets or sets die Zeit in Stunden, die der Mitarbeiter, der gerade produziert, bisher für diese Aufgabe gebraucht hat.
        /// </summary>
        public float ZEIT_GEBRAUCHT { get; set; }

        /// <summary>
        /// Backing value of AUFGABE_AN_G_ODER_U. It defaults to U, so a new task counts as
        /// addressed to a single user, and it always holds an upper-case U or G.
        /// </summary>
        private string _AUFGABE_AN_G_ODER_U = "U";
        /// <summary>
        /// Gets or sets einen String, ob die Aufgabe für einen Mitarbeiter ('U') oder eine ganze Gruppe ('G') ist.
        /// </summary>
        /// <value>
        /// Für Benutzer (U) oder Gruppe (G).
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException">Wenn der übergebene Wert weder U noch G ist.</exception>
        public string AUFGABE_AN_G_ODER_U
        {
            get
            {
                return _AUFGABE_AN_G_ODER_U;
            }
            set
            {
                // The input is compared after ToUpper, so lower-case u and g pass. Any other text
                // throws and leaves the stored value unchanged, and a null value fails already in
                // the ToUpper call.
                if (value.ToUpper() != "U" && value.ToUpper() != "G")
                    throw new ArgumentOutOfRangeException("Es sind nur U oder G zulässig.");

                // Storing the upper-cased form means setting g makes the getter return G, whatever
                // case the caller used.
                _AUFGABE_AN_G_ODER_U = value.ToUpper();
            }
        }

        /// <summary>
        /// Gets or sets die User-ID für einen Mitarbeiter oder Gruppen-ID für eine Gruppe. Siehe AUFGABE_AN_G_ODER_U.
        /// </summary>
        public int AUFGABE_AN_ID { get; set; }

        /// <summary>
        /// Gets or sets die Prozentzahl, bis zu der der ausführende Mitarbeiter mit seiner Arbeit angekommen ist. (0-100).
        /// </summary>
        /// <value>
        /// Der Prozentanteil.
        /// </value>
        public int ERLEDIGT_PROZENT
        {
            get
            {
                return _ERLEDIGT_PROZENT;
            }
            set
            {
                // Out-of-range input is clamped instead of rejected: 150 becomes 100, -5 becomes
                // 0, and 42 is stored unchanged.
                if (value > 100) value = 100; else if (value < 0) value = 0;
                _ERLEDIGT_PROZENT = value;
            }
        }

        /// <summary>
        /// Gets or sets die User-ID des Mitarbeiters, der zuletzt die Aufgabe überarbeitet hat.
        /// </summary>
        public int BEARBEITET_USERID { get; set; }

        private int _WIEDERHOLUNG;
        /// <summary>
        /// Gets or sets den Wert, wie die Aufgabe sich wiederholt. Siehe AufgabenWiederholung für die verfügbaren Inhalte.
        /// </summary>
        public int WIEDERHOLUNG
        {
            get
            {
                return _WIEDERHOLUNG;
            }
            set
            {
                // Any number that is not a defined member of HilfsDaten.AufgabenWiederholung is
                // silently replaced by 0 instead of raising an error. A caller can only tell that
                // a value was rejected by reading the property back.
                if (!Enum.IsDefined(typeof(HilfsDaten.AufgabenWiederholung), value))
                    value = 0;

                _WIEDERHOLUNG = value;
            }
        }

        /// <summary>
        /// Gets or sets den ersten Teil des Intervallstring, der spezifiert, wann die Aufgabe sich wiederholen soll.
        /// </summary>
        public string INTERVAL_TEIL1 { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets den zweiten Teil des Intervallstring, der spezifiert, wann die Aufgabe sich wiederholen soll.
        /// </summary>
        public string INTERVAL_TEIL2 { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets den dritten Teil des Intervallstring, der spezifiert, wann die Aufgabe sich wiederholen soll.
        /// </summary>
        public string INTERVAL_TEIL3 { get; set; } = string.Empty;

        /// <summary>
        /// Gets das Datum der Aufgaben-Erfüllung bzw. -Erledigung.
        /// <para>Hinweis: Gibt die Zeit als UTC zurück.</para>
        /// </summary>
        /// <value>
        /// Das Datum der Aufgaben-Erledigung.
        /// </value>
        public DateTime ERLEDIGT_AM { get; protected set; }

        /// <summary>
        /// Gets or sets einen Wert, ob der Administrator informiert werden soll, wenn der angesetzte Mitarbeiter die Aufgabe erledigt hat.
        /// </summary>
        public bool EMAIL_WENN_ERLEDIGT { get; set; }

        /// <summary>
        /// Backing value of WICHTIGKEIT. It defaults to 3, the middle of the allowed range 1 to 5.
        /// </summary>
        private int _WICHTIGKEIT = 3;
        /// <summary>
        /// Gets or sets die Wichtigkeit dieser Aufgabe.
        /// </summary>
        public int WICHTIGKEIT
        {
            get
            {
                return _WICHTIGKEIT;
            }
            set
            {
                // Unlike ERLEDIGT_PROZENT, out-of-range importance is rejected rather than
                // clamped. Setting 0 or 6 throws and keeps the previous value.
                if (value < 1 || value > 5) throw new ArgumentOutOfRangeException("Die Wichtigkeit kann nicht kleiner als 1 und nicht größer als 5 sein.");
                _WICHTIGKEIT = value;
            }
        }

        /// <summary>
        /// Gets den letzten Änderungszeitpunkt der Aufgabe.
        /// <para>Hinweis: Gibt die Zeit als UTC zurück.</para>
        /// </summary>
        /// <value>
        /// Der letzte Änderungszeitpunkt.
        /// </value>
        public DateTime LASTCHANGE { get; protected set; }

        /// <summary>
        /// Gets or sets eine Zahl, die beschreibt, wie oft ein Mitarbeiter die Aufgabe abgelehnt hat.
        /// </summary>
        public int DENYCOUNT { get; set; }

        /// <summary>
        /// Gets or sets einen Wert, der festlegt ob es siche um eine Karusselaufgabe jeden Tag handelt.
        /// </summary>
        public bool KARUSSEL_AUFGABE { get; set; }

        /// <summary>
        /// Gets or sets die finale Wiederholung der Aufgabe.
        /// </summary>
        public DateTime WIEDERHOLUNG_BIS { get; set; } = MinBisdatum;

        /// <summary>
        /// Gets die Arbeitsgruppe mit all ihren Informationen.
        /// </summary>
        /// <value>
        /// Die Gruppe.
        /// </value>
        public Arbeitsgruppe GRUPPE { get; protected set; } = new Arbeitsgruppe();

        /// <summary>
        /// Gets or sets einen Wert, ob die Aufgabe durch ein Karusell geschickt werden darf, wenn es entsprechend konfiguriert ist.
        /// </summary>
        public bool NICHT_UEBERSPRINGEN { get; set; }

        /// <summary>
        /// Gets die Kommentare zu der Aufgabe.
        /// </summary>
        public List<Kommentar> KOMMENTARE { get; protected set; } = new List<Kommentar>();

        /// <summary>
        /// Gets or sets einen Wert, der angibt ob die Aufgabe schon in der Datenbank vorhanden ist oder nicht.
        /// Verwendet für das Updateing.
        /// </summary>
        public bool AUFGABE_EXISTIERT { get; protected set; }

        /// <summary>
        /// Gets or sets die Kundennummer.
        /// </summary>
        /// <value>
        /// Die Kundennummer.
        /// </value>
        public string KUNDENNUMMER { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets eine Flag, ob die Aufgabe bereits abgerechnet wird. Wenn diese auf true gesetzt wird kann die Aufgabe nicht mehr bearbeitet werden.
        /// </summary>
        /// <value>
        /// Wenn true, dann wird die Aufgabe bereits abgerechnet.
        /// </value>
        public bool AUFGABE_WIRD_ABGERECHNET { get; set; }

        /// <summary>
        /// Gets or sets eine Flag, die die andere Import-Art ausschaltet.
        /// </summary>
        public bool KOMMT_VON_TOBIT { get; set; }

        /// <summary>
        /// Gets or sets die Adresse des Ambulanten Pflegedienstes.
        /// </summary>
        public Adresse ADRESSE { get; set; }

        /// <summary>
        /// Gets or sets wenn es sich um eine Kundenaufgabe handelt.
        /// </summary>
        public bool IST_KUNDENAUFGABE { get; set; }

        /// <summary>
        /// Gets a value indicating ob RTF klassifizierter Text versendet wird.
        /// </summary>
        public bool EnableRtfText
        {
            get
            {
                return _enableRtfText;
            }
            set
            {
                // Turning RTF off erases the stored RTF description, and turning it on again does
                // not bring the old text back. While the flag is false, BESCHREIBUNG_RTF can still
                // be assigned directly, because its own setter has no check.
                if (!value) BESCHREIBUNG_RTF = string.Empty;
                _enableRtfText = value;
            }
        }

        /// <summary>
        /// Gets den Eindeutigen Identifier dieses Projektes, falls vorhanden.
        /// </summary>
        public long PROJEKT_ID { get; protected set; }

        /// <summary>
        /// Gets or sets the vorhergehende Aufgabe seitens des Projektplaners. Wird nur für Software-AV verwendet.
        /// </summary>
        public long PROJEKT_VORGAENGER_ID { get; set; }

        /// <summary>
        /// Gets or sets wenn die Aufgabe bereits gestartet ist (Start muss fix bleiben).
        /// </summary>
        public bool PROJEKT_START_FIX { get; set; }

        /// <summary>
        /// Gets or sets the minimal Abstand der Start-Aufgabe zu ihrem Vorgänger.
        /// </summary>
        public DateTime PROJEKT_START_DISTANCE { get; set; }

        /// <summary>
        /// Gets or sets den Namen des Knotens im MSProjekt.
        /// </summary>
        public string PROJEKT_NODE_NAME { get; set; } = string.Empty;

        /// <summary>
        /// Backing value of EnableRtfText. It starts as true, so a new task keeps its RTF
        /// description until the flag is switched off.
        /// </summary>
        private bool _enableRtfText = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Aufgabe"/> class.
        /// </summary>
        public Aufgabe() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Aufgabe"/> class that contains values copied from another instance.
        /// </summary>
        /// <param name="dieseAufgabe">Die Aufgabe, von welcher die Informationen kopiert werden sollen.</param>
        public Aufgabe(Aufgabe dieseAufgabe)
        {
            // The copy goes through the same setters, so their rules run again. A source built
            // through this class already satisfies them, so none of the checks throw here. A null
            // source throws at its first member access.
            IstAktiveAufgabe = dieseAufgabe.IstAktiveAufgabe;
            A_NR = dieseAufgabe.A_NR;
            TITEL = dieseAufgabe.TITEL;
            BESCHREIBUNG = dieseAufgabe.BESCHREIBUNG;
            BESCHREIBUNG_RTF = dieseAufgabe.BESCHREIBUNG_RTF;
            ANLAGE_USERID = dieseAufgabe.ANLAGE_USERID;
            ANLAGE_DATUM = dieseAufgabe.ANLAGE_DATUM;
            AUFGABE_START = dieseAufgabe.AUFGABE_START;
            AUFGABE_FAELLIG = dieseAufgabe.AUFGABE_FAELLIG;
            AUFGABE_DAUER = dieseAufgabe.AUFGABE_DAUER;
            ZEIT_GEBRAUCHT = dieseAufgabe.ZEIT_GEBRAUCHT;
            AUFGABE_AN_G_ODER_U = dieseAufgabe.AUFGABE_AN_G_ODER_U;
            AUFGABE_AN_ID = dieseAufgabe.AUFGABE_AN_ID;
            ERLEDIGT_PROZENT = dieseAufgabe.ERLEDIGT_PROZENT;
            BEARBEITET_USERID = dieseAufgabe.BEARBEITET_USERID;
            // A source value is either a defined repetition or already 0, so it passes the check
            // unchanged.
            WIEDERHOLUNG = dieseAufgabe.WIEDERHOLUNG;
            INTERVAL_TEIL1 = dieseAufgabe.INTERVAL_TEIL1;
            INTERVAL_TEIL2 = dieseAufgabe.INTERVAL_TEIL2;
            INTERVAL_TEIL3 = dieseAufgabe.INTERVAL_TEIL3;
            ERLEDIGT_AM = dieseAufgabe.ERLEDIGT_AM;
            EMAIL_WENN_ERLEDIGT = dieseAufgabe.EMAIL_WENN_ERLEDIGT;
            WICHTIGKEIT = dieseAufgabe.WICHTIGKEIT;
            LASTCHANGE = dieseAufgabe.LASTCHANGE;
            DENYCOUNT = dieseAufgabe.DENYCOUNT;
            KARUSSEL_AUFGABE = dieseAufgabe.KARUSSEL_AUFGABE;
            WIEDERHOLUNG_BIS = dieseAufgabe.WIEDERHOLUNG_BIS;
            KOMMT_VON_TOBIT = dieseAufgabe.KOMMT_VON_TOBIT;
            NICHT_UEBERSPRINGEN = dieseAufgabe.NICHT_UEBERSPRINGEN;
            GRUPPE = dieseAufgabe.GRUPPE;
            // KOMMENTARE is a List, so this assignment makes both tasks share one list object and
            // drops the empty list created by the initializer. Adding or removing a comment
            // through either instance affects both.
            KOMMENTARE = dieseAufgabe.KOMMENTARE;
            AUFGABE_EXISTIERT = dieseAufgabe.AUFGABE_EXISTIERT;
            KUNDENNUMMER = dieseAufgabe.KUNDENNUMMER;
            AUFGABE_WIRD_ABGERECHNET = dieseAufgabe.AUFGABE_WIRD_ABGERECHNET;
            ADRESSE = dieseAufgabe.ADRESSE;
            IST_KUNDENAUFGABE = dieseAufgabe.IST_KUNDENAUFGABE;
            // Because this runs after BESCHREIBUNG_RTF, a source with RTF disabled leaves the copy
            // with an empty RTF description. That holds even if text was assigned to the source's
            // BESCHREIBUNG_RTF after it was disabled.
            EnableRtfText = dieseAufgabe.EnableRtfText;

            // PROJEKT_ID, like ANLAGE_DATUM, ERLEDIGT_AM, LASTCHANGE and AUFGABE_EXISTIERT, has no
            // public setter. Outside derived types, this constructor is how such values reach a
            // new instance.
            PROJEKT_ID = dieseAufgabe.PROJEKT_ID;
            PROJEKT_VORGAENGER_ID = dieseAufgabe.PROJEKT_VORGAENGER_ID;
            PROJEKT_START_FIX = dieseAufgabe.PROJEKT_START_FIX;
            PROJEKT_START_DISTANCE = dieseAufgabe.PROJEKT_START_DISTANCE;
            PROJEKT_NODE_NAME = dieseAufgabe.PROJEKT_NODE_NAME;
        }

        /// <summary>
        /// Because this field is static, it is initialized before any instance is created. That
        /// lets the WIEDERHOLUNG_BIS initializer read it even though it is declared at the end of
        /// the class. Every new task therefore starts with this fixed lower bound as the end of its
        /// repetition.
        /// </summary>
        private static readonly DateTime MinBisdatum = new DateTime(2013, 1, 1);
    }
}
