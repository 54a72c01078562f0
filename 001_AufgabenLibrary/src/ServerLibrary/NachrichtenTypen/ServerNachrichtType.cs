namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
    /// <summary>
    /// Stellt den Typen des Servernachricht dar.
    /// </summary>
    public enum ServerNachrichtType
    {
        /// <summary>
        /// Ein neuer Fehlerbericht.
        /// </summary>
        Fehlerbericht,

        /// <summary>
        /// Die Aufgabe ist fast im SLA-Bereich.
        /// </summary>
        FiveStarWarning,

        /// <summary>
        /// Karusselaufgabe angenommen
        /// </summary>
        KarussellaufgabeAngenommen
    }
}
