/*
 * System exception pairing a message with the server object that could not be found.
 */
using System;

namespace AufgabenLibrary.Exceptions
{
    public class ServerNotFoundException : SystemException
    {
        public readonly object ServerObject;

        public ServerNotFoundException(string message, object serverobj) : base(message)
        {
            ServerObject = serverobj;
        }
    }
}
