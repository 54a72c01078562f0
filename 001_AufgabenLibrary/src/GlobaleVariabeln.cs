namespace AufgabenLibrary
{
    /// <summary>
    /// Werte, die in der ganzen Anwendung gelten.
    /// </summary>
    public static class GlobaleVariabeln
    {
        /// <summary>
        /// Das Byte, das jede Nachricht auf der Verbindung abschließt.
        /// </summary>
        public const byte Delimiter = 0x13;

        /// <summary>
        /// Die Programm Einstellungen, die der Server vorgibt.
        /// </summary>
        public static Einstellungen Einstellungen { get; set; }
    }
}
