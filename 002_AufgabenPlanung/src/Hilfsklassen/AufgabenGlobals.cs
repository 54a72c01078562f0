/*
 * Process-wide static state: a warning flag that starts false and one shared EmailHandler
 * instance.
 */
using AufgabenLibrary;

namespace AufgabenPlanung.Hilfsklassen
{
    internal class AufgabenGlobals
    {
        public static bool ShowingFiveStarWarning = false;

        internal static EmailHandler.EmailHandler emailHandler = new EmailHandler.EmailHandler();
    }
}
