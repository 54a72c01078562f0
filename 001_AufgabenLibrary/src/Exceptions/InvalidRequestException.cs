/*
 * Exception for requests the task server could not carry out, carrying either a fixed default text
 * or a server-supplied message.
 */
using System;
using System.Runtime.Serialization;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Eine Exception die von AufgabenApi geworfen wird wenn die Anfrage an den AufgabenServer fehlgeschlagen ist.
    /// Diese Exception kann vom Server geworfen werden, wenn die vorgesehene Operation auf dem selben Protokoll nicht unterstützt wird.
    /// </summary>
    [Serializable]
    public class InvalidRequestException : Exception
    {
        /// <summary>
        /// Default text, used by the parameterless and inner-exception constructors, asks the user
        /// to bring client and server to the same version.
        /// </summary>
        private const string error_message = "Die angeforderte Operation kann vom Server nicht durchgeführt werden. Bitte aktualisieren Sie den Client und den Server auf die selbe Version.";

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidRequestException"/> class.
        /// </summary>
        public InvalidRequestException()
            : base(error_message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidRequestException"/> class.
        /// </summary>
        /// <param name="inner">Innere Exception.</param>
        public InvalidRequestException(Exception inner)
            : base(error_message, inner)
        { }

        /// <summary>
        /// Initialisiert eine neue Clientanfrage die am AufgabenServer fehlgeschlagen ist.
        /// </summary>
        /// <param name="message">Eine Nachricht die die Fehlerursache enthält.</param>
        public InvalidRequestException(string message) : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor matching the Serializable attribute; it rebuilds message and
        /// inner exception from SerializationInfo.
        /// </summary>
        protected InvalidRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
