/*
 * Two trigger kinds, numbered by order: Zeit is 0, AnzahlAufgaben 1.
 */
namespace AufgabenPlanung
{
    public enum Auslöser : int
    {
        Zeit,
        AnzahlAufgaben
    }
}
