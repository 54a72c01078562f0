/*
 * Passes a filter string for the import request; the string is stored unchanged and can only be
 * set in the constructor.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
    /// <summary>
    /// Fordert Kundendaten in einem KundenImportObjekt aus der kundenspezifischen Datenbank an
    /// </summary>
    [Serializable]
    public sealed class RequestKundenImportNachricht : IClientNachricht
    {
        public string Filter
        {
            get;
            private set;
        }

        public RequestKundenImportNachricht(string filter)
        {
            this.Filter = filter;
        }
    }
}
