using System;
using System.Net.Sockets;

namespace AufgabenLibrary.ServerLibrary
{
    /// <summary>
    /// Beschreibt die Details für Benachrichtigung über Server-Nachrichtigungen für den Client.
    /// </summary>
    /// <param name="absenderId">Der Absender dieser Nachricht.</param>
    /// <param name="empfängerId">Der Empfänger dieser Nachricht.</param>
    /// <param name="nachricht">Der Chat-nachrichten Inhalt.</param>
    internal delegate void ChatNachrichtReceivedCallBack(int absenderId, int empfängerId, string nachricht);

    /// <summary>
    /// Beschreibt die Details für Benachrichtigung über Server-Nachrichtigungen für den Client.
    /// </summary>
    /// <param name="aufgabe">Die überarbeitete Aufgabe.</param>
    /// <param name="aktion">Die auszuführende Aktion.</param>
    internal delegate void AufgabeUpdatedCallBack(Library.Aufgabe aufgabe, NachrichtenTypen.AufgabeAktion aktion);

    /// <summary>
    /// Stellt die Details für Benachrichtigung über Server-Nachrichtigungen für den Client zur Verfügung.
    /// </summary>
    /// <param name="nachricht">Der Nachrichteninhalt.</param>
    internal delegate void ServerNachrichtReceivedCallBack(NachrichtenTypen.ServerNachricht nachricht);

    /// <summary>
    /// Beschreibt die Details für Benachrichtigung über Karusselaufgabenanforderungen für den Client.
    /// </summary>
    /// <param name="aufgabe">Die anzufragende Aufgabe.</param>
    internal delegate void KarussellAnfrageCallBack(Library.Aufgabe aufgabe);

    /// <summary>
    /// Beschreibt die Details für Benachrichtigung über Karusselaufgabenanforderungen für den Client.
    /// </summary>
    /// <param name="A_NR">Die Aufgabenummer die abgelaufen ist.</param>
    internal delegate void KarussellAnfrageExpiredCallBack(long A_NR);


    /// <summary>
    /// Stellt ein AufgabenVerwalter-API Protokoll dar, welches vom Client an den Server gesendet wird und umgekehrt.
    /// </summary>
    public interface IAufgabenApiProtokoll
    {
        /// <summary>
        /// Gets die Protokollversion, die diese Nachricht verwendet.
        /// </summary>
        Version ProtokollVersion { get; }

        /// <summary>
        /// Gets den Providerzeitstempel seit wann die Nachricht bereits in der Warteschlange liegt.
        /// </summary>
        DateTime ZeitpunktAbgesendet { get; }

        /// <summary>
        /// Gets an identifier indicating whether the current message can be sent when not AccessModeValid yet.
        /// </summary>
        /// <value>
        ///   <c>true</c> when the current message cannot be sent until a username and password is validated.
        /// </value>
        bool LoginRequired { get; }

        /// <summary>
        /// Gets die Id die zur Anfrage gehört.
        /// </summary>
        int AnfrageId { get; }

        /// <summary>
        /// Sendet das bereits als Binärdaten serialisierte AufgabenProtokoll. Diese Methode dient ausschließlich der Kommunikation.
        /// </summary>
        /// <param name="connection">The connection.</param>
        void Send(Socket connection);
    }
}
