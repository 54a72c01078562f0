/*
 * Exception that reports a version mismatch or a server in the wrong mode, tagged through the
 * nested OutdatedVersion enum with the component that is outdated. Both constructors set the tag.
 * Binary serialization carries it as an integer: GetObjectData stores the enum's numeric value,
 * and the protected constructor casts it back.
 */
using System;
using System.Runtime.Serialization;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Wird geworfen, wenn der Server nicht im AccessMode läuft, oder wenn die Versionsnummern des Protokolls nicht übereinstimmen.
    /// </summary>
    [Serializable]
    public class InvalidVersionException : Exception
    {
        /// <summary>
        /// Beschreibt, welche Komponenten nicht auf dem aktuellen update-stand sind.
        /// </summary>
        public OutdatedVersion VersionOutdated { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidVersionException"/> class.
        /// </summary>
        /// <param name="message">Fehlermeldung.</param>
        /// <param name="versionOutdated">Die als zuletzt veraltete Komponente.</param>
        public InvalidVersionException(string message, OutdatedVersion versionOutdated)
            : base(message)
        {
            VersionOutdated = versionOutdated;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidVersionException"/> class.
        /// </summary>
        /// <param name="message">Fehlermeldung.</param>
        /// <param name="inner">Innere Exception.</param>
        /// <param name="versionOutdated">Die als zuletzt veraltete Komponente.</param>
        public InvalidVersionException(string message, Exception inner, OutdatedVersion versionOutdated)
            : base(message, inner)
        {
            // Unlike the first constructor, inner comes before versionOutdated in this parameter
            // list.
            VersionOutdated = versionOutdated;
        }

        protected InvalidVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The cast does not check the number, so a stored value outside Server, Client and
            // Protokoll gives an undefined enum value rather than an error. Members are numbered
            // in declaration order (Server 0, Client 1, Protokoll 2), so reordering them changes
            // how stored data is read.
            VersionOutdated = (OutdatedVersion)info.GetInt32(nameof(VersionOutdated));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored as int so the serialization constructor can read it with GetInt32 and cast it
            // back.
            info.AddValue(nameof(VersionOutdated), (int)VersionOutdated);
        }

        /// <summary>
        /// Beschreibt die zuletzt veraltete Komponente.
        /// </summary>
        public enum OutdatedVersion
        {
            /// <summary>
            /// Veralteter Server.
            /// </summary>
            Server,
            /// <summary>
            /// Veralteter Client.
            /// </summary>
            Client,
            /// <summary>
            /// Veraltetes Programmprotokoll.
            /// </summary>
            Protokoll
        }
    }
}
