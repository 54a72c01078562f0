/*
 * Holds a start and end moment; nothing checks that Von comes before Bis.
 */
using System;

namespace AufgabenLibrary
{
    [Serializable]
    public struct Zeitraum
    {
        public DateTime Von { get; set; }
        public DateTime Bis { get; set; }

        public Zeitraum(DateTime von, DateTime bis)
        {
            Von = von;
            Bis = bis;
        }
    }
}
