namespace AufgabenLibrary.Library
{
    public static class HilfsDaten
    {
        /// <summary>
        /// Wie sich eine Aufgabe wiederholt (Aufgabe.WIEDERHOLUNG).
        /// </summary>
        public enum AufgabenWiederholung
        {
            Keine = 0,
            Wöchentlich = 1,
            Monatlich = 2,
            Jährlich = 3,
        }
    }
}
