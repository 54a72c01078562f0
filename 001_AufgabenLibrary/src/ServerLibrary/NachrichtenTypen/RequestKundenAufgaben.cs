/*
 * Asks for the tasks of one customer identified by Kundennummer, which is get-only after
 * construction.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
    [Serializable]
    public sealed class RequestKundenAufgaben : IClientNachricht
    {
        public string Kundennummer
        {
            get;
        }

        public RequestKundenAufgaben(string kundennummer)
        {
            Kundennummer = kundennummer;
        }
    }
}
