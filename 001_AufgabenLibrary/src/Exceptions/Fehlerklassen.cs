/*
 * Defines two serializable exception types. LoginRequiredException passes a message and inner
 * exception to its base. ZeiterfassungException can also carry a task-exists flag and a user id,
 * and writes both into SerializationInfo so they survive serialization.
 */
using System;
using System.Runtime.Serialization;

namespace AufgabenLibrary.Exceptions
{
    [Serializable]
    public partial class LoginRequiredException : Exception
    {
        public LoginRequiredException(string message, Exception inner) : base(message, inner) { }
        protected LoginRequiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public sealed class ZeiterfassungException : Exception
    {
        public bool AufgabeExistiert { get; private set; }
        public int ZeitGestartetVonUserId { get; private set; }

        public ZeiterfassungException(string message) : base(message) { }
        public ZeiterfassungException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Only this constructor sets the two properties; the other public constructors leave them
        /// at false and 0.
        /// </summary>
        public ZeiterfassungException(string message, bool aufgabeExistiert, int zeitGestartetVonUserId) : base(message)
        {
            AufgabeExistiert = aufgabeExistiert;
            ZeitGestartetVonUserId = zeitGestartetVonUserId;
        }

        /// <summary>
        /// Reads back the entries that GetObjectData wrote under the same names.
        /// </summary>
        ZeiterfassungException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            AufgabeExistiert = info.GetBoolean(nameof(AufgabeExistiert));
            ZeitGestartetVonUserId = info.GetInt32(nameof(ZeitGestartetVonUserId));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call comes first to store the message and inner exception before the extra
            // values are added.
            base.GetObjectData(info, context);
            info.AddValue(nameof(AufgabeExistiert), AufgabeExistiert);
            info.AddValue(nameof(ZeitGestartetVonUserId), ZeitGestartetVonUserId);
        }
    }
}
