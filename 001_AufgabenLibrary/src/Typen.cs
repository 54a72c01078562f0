using AufgabenLibrary.Library;
using System;
using System.Collections.Generic;

namespace AufgabenLibrary
{
    /// <summary>
    /// Stellt die verfügbaren Druckvorlagen dar.
    /// </summary>
    [Serializable]
    public enum DruckvorlageType
    {
        /// <summary>
        /// Auswertung nach Mitarbeitern.
        /// </summary>
        AuswertungMitarbeiter,

        /// <summary>
        /// Auswertung nach Kundennummern.
        /// </summary>
        AuswertungKundennummer,

        /// <summary>
        /// Auswertung nach Aufgaben.
        /// </summary>
        AuswertungAufgabe,

        /// <summary>
        /// Eine einzelne Aufgabe.
        /// </summary>
        Aufgabe,

        /// <summary>
        /// Eine Liste von Aufgaben.
        /// </summary>
        Aufgabenliste
    }

    /// <summary>
    /// Stellt eine Quelle dar, aus der Kunden importiert werden können.
    /// </summary>
    public interface IKundenImport
    {
        /// <summary>
        /// Holt die Liste der Kunden.
        /// </summary>
        /// <param name="filter">Ein optionaler Filter.</param>
        List<IKunde> GetKundenListe(string filter = "");
    }

    /// <summary>
    /// Stellt die Arten eines Protokolleintrags dar.
    /// </summary>
    public enum LogTyp
    {
        /// <summary>
        /// Eine Information.
        /// </summary>
        INFO,

        /// <summary>
        /// Ein Fehler.
        /// </summary>
        FEHLER,

        /// <summary>
        /// Eine Warnung.
        /// </summary>
        WARNUNG,

        /// <summary>
        /// Eine Datenbankaktualisierung.
        /// </summary>
        DBUPDATE,

        /// <summary>
        /// Eine SQL-Abfrage.
        /// </summary>
        SQL,

        /// <summary>
        /// Ein Fehler bei einer Datenbankaktualisierung.
        /// </summary>
        DBUPDATE_FEHLER,

        /// <summary>
        /// Ein Eintrag zu einer Karussellaufgabe.
        /// </summary>
        KARUSSELL,

        /// <summary>
        /// Ein gewöhnlicher Eintrag.
        /// </summary>
        NORMAL,

        /// <summary>
        /// Ein schwerer Fehler.
        /// </summary>
        CRITICAL,

        /// <summary>
        /// Ein Eintrag, der nur im DebugMode geschrieben wird.
        /// </summary>
        Debug,

        /// <summary>
        /// Ein Kommentar.
        /// </summary>
        Kommentar,

        /// <summary>
        /// Ein vertraulicher Eintrag.
        /// </summary>
        SECRET,

        /// <summary>
        /// Ein unwichtiger Eintrag.
        /// </summary>
        UNIMPORTANT
    }

    /// <summary>
    /// Stellt die Arten eines Knotens in der Aufgabenübersicht dar.
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// Aufgaben für mich, von mir angelegt.
        /// </summary>
        FürMichVonMir,

        /// <summary>
        /// Meine Aufgaben.
        /// </summary>
        MeineAufgaben,

        /// <summary>
        /// Von mir beauftragte Aufgaben.
        /// </summary>
        VonMirBeauftragt,

        /// <summary>
        /// Alle Aufgaben.
        /// </summary>
        AbsolutAlle,

        /// <summary>
        /// Aufgaben einer Arbeitsgruppe.
        /// </summary>
        Arbeitsgruppe
    }

    /// <summary>
    /// Stellt die Arten eines Unterknotens in der Aufgabenübersicht dar.
    /// </summary>
    public enum SubNodeType
    {
        /// <summary>
        /// Kein Unterknoten.
        /// </summary>
        KeinSubNode,

        /// <summary>
        /// Zukünftige Aufgaben.
        /// </summary>
        Zukünftige,

        /// <summary>
        /// Erledigte Aufgaben.
        /// </summary>
        Erledigte
    }

    /// <summary>
    /// Stellt das Format eines Textes dar.
    /// </summary>
    public enum TextFormat
    {
        /// <summary>
        /// RTF-formatierter Text.
        /// </summary>
        RichText,

        /// <summary>
        /// Unformatierter Text.
        /// </summary>
        PlainText
    }
}
