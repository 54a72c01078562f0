using System;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Eine Exception die von AufgabenApi geworfen wird wenn die Anfrage an den AufgabenServer fehlgeschlagen ist.
    /// </summary>
    public class InvalidRequestException : SystemException
    {
        /// <summary>
        /// Initialisiert eine neue Clientanfrage die am AufgabenServer fehlgeschlagen ist.
        /// </summary>
        /// <param name="message">Eine Nachricht die die Fehlerursache enthält.</param>
        public InvalidRequestException(string message) : base(message)
        {
        }
    }
}
