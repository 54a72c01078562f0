/*
 * Operation result with a success flag, code and exception, the latter two settable only within
 * this assembly.
 */
using System;

namespace AufgabenLibrary
{
    public struct StatusMeldung
    {
        public bool Status { get; set; }
        public int StatusCode { get; internal set; }
        public Exception Exception { get; internal set; }

        // ermöglicht einfachen Zugriff auf den Status: if ( StatusMeldung ) Statuswert ist true
        public static implicit operator bool ( StatusMeldung sM )
        {
            return sM.Status;
        }
    }
}
