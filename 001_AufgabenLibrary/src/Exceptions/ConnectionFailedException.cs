/*
 * Exception that carries only a caller-supplied message for failed connections.
 */
using System;

namespace AufgabenLibrary.Exceptions
{
    public class ConnectionFailedException : Exception
    {
        public ConnectionFailedException(string message) : base(message)
        {
        }
    }
}
