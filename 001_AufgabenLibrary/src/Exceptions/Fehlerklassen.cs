using System;

namespace AufgabenLibrary.Exceptions
{
    /// <summary>
    /// Marked serializable so instances can cross AppDomain or remoting boundaries.
    /// </summary>
    [Serializable]
    public partial class LoginRequiredException : Exception
    {
        public LoginRequiredException(string message, Exception inner) : base(message, inner) { }
    }

    [Serializable]
    public sealed class ZeiterfassungException : Exception
    {
        public bool AufgabeExistiert { get; private set; }
        /// <summary>
        /// Id of the user who started the running timer.
        /// </summary>
        public int ZeitGestartetVonUserId { get; private set; }

        public ZeiterfassungException(string message) : base(message) { }
        public ZeiterfassungException(string message, Exception inner) : base(message, inner) { }
    }
}
