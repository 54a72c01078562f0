/*
 * Exception thrown by AufgabenApi methods needing a logged-in user while DieserMitarbeiter is
 * null; several administrative methods enforce this only after the server reports itself
 * configured.
 */
using System;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Exception die geworfen wird, wenn ein nicht angemeldeter Benutzer versucht eine session benötigende Aktion auszuführen.
    /// </summary>
    public partial class LoginRequiredException : Exception
    {
        public LoginRequiredException()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LoginRequiredException"/> Klasse.
        /// </summary>
        /// <param name="message"></param>
        public LoginRequiredException(string message) : base(message)
        {
        }
    }
}
