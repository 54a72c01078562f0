using AufgabenLibrary.Library;
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	/// <summary>
	/// Stellt den Typen einer Update-Aktion dar.
	/// </summary>
	[Serializable]
    public enum AufgabeAktion
    {
        /// <summary>
        /// Eine neue Aufgabe anlegen.
        /// </summary>
        Anlegen,

        /// <summary>
        /// Eine vorhandene Aufgabe Updaten.
        /// </summary>
        Bearbeiten,

        /// <summary>
        /// Eine vorhandene Aufgabe löschen.
        /// </summary>
        Löschen,

        /// <summary>
        /// Eine angenommene Aufgabe von einem Mitarbeiter als erledigt markieren.
        /// </summary>
        Erledigen,

        /// <summary>
        /// Eine angenommene Aufgabe von einem Mitarbeiter wieder als unerledigt markieren.
        /// </summary>
        Unerledigt,

        /// <summary>
        /// Eine Aufgabe an eine Arbeitsgruppenleitung senden.
        /// </summary>
        Anfragen,

        /// <summary>
        /// Eine Anfrage an einen Mitarbeiter senden.
        /// </summary>
        Zuweisen,

        /// <summary>
        /// Setzt eine stockige Anfrage zurück.
        /// </summary>
        ZuweisungZurücksetzen,

        /// <summary>
        /// Der Server hat die Zeiterfassung der Aufgabe beendet.
        /// </summary>
        AufgabeZeiterfassungStopByServer
    }

    /// <summary>
    /// Stellt den Typen einer Auswertungs-Aktion dar.
    /// </summary>
    [Serializable]
    public enum AuswertungNach
    {
        /// <summary>
        /// Gibt die Auslastung gegliedert nach Aufgabennummer zurück.
        /// </summary>
        Aufgabe,

        /// <summary>
        /// Gibt die Auslastung gegliedert nach Kundennummer zurück.
        /// </summary>
        Kundenummer,

        /// <summary>
        /// Gibt die Auslastung gegliedert nach Mitarbeitern zurück.
        /// </summary>
        Mitarbeiter,

        /// <summary>
        /// Gibt die Auslastung gegliedert nach Aufgaben, die abgerechnet werden müssen, zurück.
        /// </summary>
        AbzurechnendeKunden,

        /// <summary>
        /// Gibt die Auslastung gegliedert nach Aufgaben, die nicht abgerechnet werden müssen, zurück.
        /// </summary>
        NichtAbzurechnendeKunden
    }

    /// <summary>
    /// Stellt die Aktionstypen des Bearbeiten-Forms dar.
    /// </summary>
    [Serializable]
    public enum BearbeitenAktion
    {
        /// <summary>
        /// Nur die Anforderungsdaten anpassen.
        /// </summary>
        Bearbeiten,

        /// <summary>
        /// die Aufgabe wieder freigeben.
        /// </summary>
        Zuweisen,

        /// <summary>
        /// Die Aufgabe Zuweisen.
        /// </summary>
        Übernehmen,

        /// <summary>
        /// aktuellen Bearbeitungsstand hinzufügen.
        /// </summary>
        Fortschritt,

        /// <summary>
        /// Aufgabe löschen.
        /// </summary>
        Löschen,

        /// <summary>
        /// Fristverlängerung.
        /// </summary>
        Fristverlängerung,

        /// <summary>
        /// Eine bearbeitete Anfrage zurücksetzen.
        /// </summary>
        ZuweisungZurücksetzen,

        /// <summary>
        /// Aufgabe nochmal machen Button auf einen fertiggestellte Aufgabe.
        /// </summary>
        NochmalMachen,

        /// <summary>
        /// Aufgabe drucken, z.B. für die Einsatzleiter.
        /// </summary>
        Drucken
    }

    /// <summary>
    /// Stellt den Typen einer Gruppen-Update-Aktion dar.
    /// </summary>
    [Serializable]
    public enum GruppenAktion
    {
        /// <summary>
        /// Neue Arbeitsgruppe erzeugen.
        /// </summary>
        Angelegen,

        /// <summary>
        /// Original-Gruppe mit exakt der selben Gruppen-Id mit dem den geänderten Wten überschreiben.
        /// </summary>
        Bearbeiten,

        /// <summary>
        /// Eine gelöschte Gruppe in einen Normalen Mitarbeiter umwandeln und ihn aus den Benutzer und Chefgruppeneinträgen entfernen.
        /// </summary>
        Löschen
    }

    /// <summary>
    /// Aktionstypen für Kommentar-Aufgaben.
    /// </summary>
    [Serializable]
    public enum KommentarAktion
    {
        /// <summary>
        /// Stellt eine Aktion dar, welche einen Kommentar anlegt.
        /// </summary>
        Anlegen,

        /// <summary>
        /// Stellt eine Aktion dar, welche einen Kommentar löscht.
        /// </summary>
        Löschen
    }

    /// <summary>
    /// Spezifiziert mögliche Gruppenaktionen für Kunden.
    /// </summary>
    [Serializable]
    public enum KundenAktion
    {
        /// <summary>
        /// Einen neuen Kunden hinzufügen.
        /// </summary>
        Hinzufügen,

        /// <summary>
        /// Einen vorhandenen Kunden bearbeiten.
        /// </summary>
        Updaten,

        /// <summary>
        /// Einen vorhandenen Kunden entfernen.
        /// </summary>
        Löschen,

        /// <summary>
        /// Alle verfügbaren Kunden abrufen.
        /// </summary>
        Abfragen
    }

    /// <summary>
    /// Stellt die Aktionstypen einer Server-Reinigung dar.
    /// </summary>
    [Serializable]
    public enum ReinigungsAktion
    {
        /// <summary>
        /// Entfernt die Punkte von jedem Benutzer.
        /// </summary>
        PunkteLöschen,

        /// <summary>
        /// Entfernt die Aufgaben, die als erledigt markiert sind.
        /// </summary>
        ErledigteAufgabenLöschen,

        /// <summary>
        /// Entfernt die ausgewählten Benutzer.
        /// </summary>
        BenutzerLöschen
    }

    /// <summary>
    /// Stellt die Aktionstypen einer Aufgaben-Abfragerung dar.
    /// </summary>
    [Serializable]
    public enum RequestDataAktion
    {
        /// <summary>
        /// Holt die Liste der Aufgaben.
        /// </summary>
        Aufgabenliste,
        /// <summary>
        /// Holt die Liste der Aufgaben mit einem eigenen SQL-Abfrage-Fragment.
        /// </summary>
        Custom,
        /// <summary>
        /// Holt die Auslastung der Mitarbeiter.
        /// </summary>
        Mitarbeiterauslastung,
        /// <summary>
        /// Holt die Liste der Kunden.
        /// </summary>
        Kundenliste,
        /// <summary>
        /// Holt die Kommentare.
        /// </summary>
        Kommentare,
    }

    /// <summary>
    /// Aktionstypen für das Bearbeiten einer Zeiterfassung.
    /// </summary>
    [Serializable]
    public enum ZeiterfassungsAktion
    {
        /// <summary>
        /// Startet die Zeiterfassung.
        /// </summary>
        ZeitStarten,

        /// <summary>
        /// Stopt die Zeiterfassung und trägt die Unterschrift ein.
        /// </summary>
        ZeitBeenden,

        /// <summary>
        /// Trägt die Zeiterfassung nachträglich ein, ohne dass vorher auf Starten gedrückt wurde.
        /// </summary>
        ZeitNachtragen,

        /// <summary>
        /// Aktualisiert nur die Unterschrift/Notiz.
        /// </summary>
        NotizUpdaten,

        /// <summary>
        /// Bearbeitet nur die Unterschrift/Notiz.
        /// </summary>
        ZeitKorrigieren
    }
}
