/*
 * Carries the outcome of an edit request: whether editing is allowed, the task, the action and the
 * id of the user editing it. Values are set only through the constructor, and a default instance
 * holds false, null and 0.
 */
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;

namespace AufgabenLibrary
{
    public struct BearbeitenStatus
    {
        public bool DarfBearbeiten { get; private set; }
        public Aufgabe Aufgabe { get; private set; }
        public BearbeitenAktion Aktion { get; private set; }
        public int WirdBearbeitetVonUserId { get; private set; }

        public BearbeitenStatus ( bool darfBearbeiten, Aufgabe aufgabe, BearbeitenAktion aktion, int wirdBearbeitetVonUserId )
        {
            DarfBearbeiten = darfBearbeiten;
            Aufgabe = aufgabe;
            Aktion = aktion;
            WirdBearbeitetVonUserId = wirdBearbeitetVonUserId;
        }
    }
}
