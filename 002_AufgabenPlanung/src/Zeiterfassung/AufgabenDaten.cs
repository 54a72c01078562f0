/*
 * Mutable value type holding a long A_NR, a string TITEL and a bool AUFGABE_WIRD_ABGERECHNET.
 */
namespace AufgabenPlanung.Zeiterfassung
{
    internal struct AufgabenDaten
    {
        public long A_NR;
        public string TITEL;
        public bool AUFGABE_WIRD_ABGERECHNET;
    }
}
