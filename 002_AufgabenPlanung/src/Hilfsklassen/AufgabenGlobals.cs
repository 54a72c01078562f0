using AufgabenLibrary;

namespace AufgabenPlanung.Hilfsklassen
{
    internal class AufgabenGlobals
    {
        public static bool ShowingFiveStarWarning = false;

        internal static EmailHandler emailHandler = new EmailHandler();
    }
}
