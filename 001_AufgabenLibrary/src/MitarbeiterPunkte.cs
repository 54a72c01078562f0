/*
 * Mutable carrier of point figures: received flag, period and total points, rewarded task count,
 * history table.
 */
using System.Data;

namespace AufgabenLibrary
{
    public struct MitarbeiterPunkte
    {
        public bool PunkteEmpfangen { get; set; }
        public int PunkteZeitraum { get; set; }
        public int PunkteGesamt { get; set; }
        public int AnzahlAufgabenVergütet { get; set; }
        public DataTable PunkteVerlauf { get; set; }
    }
}
