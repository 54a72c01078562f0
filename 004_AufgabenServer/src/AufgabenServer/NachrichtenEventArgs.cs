/*
 * Wraps a byte array as event data; the array is stored, not copied.
 */
using System;

namespace AufgabenServer
{
    class NachrichtenEventArgs : EventArgs
    {
        internal byte[] Data { get; private set; }

        public NachrichtenEventArgs(byte[] data)
        {
            Data = data;
        }
    }
}
