/*
 * Exception carrying only a caller-supplied message for a failed login.
 */
using System;

namespace AufgabenLibrary.Exceptions
{
    public class LoginFailedException : Exception
    {
        public LoginFailedException(string message) : base(message)
        {
        }
    }
}
