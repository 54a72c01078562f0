/*
 * Three choices, numbered 0 to 2 in declaration order.
 */
namespace AufgabenPlanung.Zeiterfassung
{
    public enum VorauswahlAuswertungNach
    {
        Aufgabe,
        Mitarbeiter,
        Kundennummer
    }
}
