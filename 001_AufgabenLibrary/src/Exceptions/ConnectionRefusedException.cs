/*
 * Exception that carries the host and port of a failed server connection along with the message,
 * and optionally an inner exception. Both values survive binary serialization. GetObjectData adds
 * them under their property names after the base data, and the protected constructor reads them
 * back under the same names.
 */
using System;
using System.Runtime.Serialization;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Wird geworfen, wenn eine Verbindung zum Server fehlschlägt.
    /// </summary>
    [Serializable]
    public class ConnectionRefusedException : Exception
    {
        /// <summary>
        /// Gets den Host mit dem die Verbindung getestet wurde.
        /// </summary>
        public string Host { get; private set; }
        
        /// <summary>
        /// Gets or sets den Port des Servers.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionRefusedException"/> class.
        /// </summary>
        /// <param name="message">Der Fehlertext.</param>
        /// <param name="host">Der Host mit dem die Verbindung getestet wurde.</param>
        /// <param name="port">Der Port des Servers.</param>
        public ConnectionRefusedException(string message, string host, int port) 
            : base(message)
        {
            Host = host;
            // Port can still be changed after construction through its public setter, while Host
            // is fixed here.
            Port = port;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionRefusedException"/> class.
        /// </summary>
        /// <param name="message">Der Fehlertext.</param>
        /// <param name="host">Der Host mit dem die Verbindung getestet wurde.</param>
        /// <param name="port">Der Port des Servers.</param>
        /// <param name="inner">Innere Exception.</param>
        public ConnectionRefusedException(string message, string host, int port, Exception inner) 
            : base(message, inner)
        {
            Host = host;
            Port = port;
        }

        protected ConnectionRefusedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys come from nameof, so renaming Host or Port changes the expected key and
            // data stored under the old name no longer matches. The GetString and GetInt32 calls
            // throw when a key is missing.
            Host = info.GetString(nameof(Host));
            Port = info.GetInt32(nameof(Port));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Host), Host);
            info.AddValue(nameof(Port), Port);
        }
    }
}
