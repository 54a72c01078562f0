/*
 * Holds the process-wide request counter and the fixed protocol version that both sides compare
 * during the handshake.
 */
namespace AufgabenLibrary.ServerLibrary
{
    using System;

    public static class ProtokollDaten
    {
        public static int AnfrageId { get; internal set; }


        public static Version ProtokollVersion
        {
            get
            {
                return new Version(2, 0, 0, 0);
            }
        }

    }
}
