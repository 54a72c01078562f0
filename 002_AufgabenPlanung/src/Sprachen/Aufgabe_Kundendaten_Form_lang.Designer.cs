// Texte des Formulars aus Aufgabe_Kundendaten_Form_lang.resx (Deutsch) und Aufgabe_Kundendaten_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Aufgabe_Kundendaten_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Aufgabe_Kundendaten_Form_lang", typeof(Aufgabe_Kundendaten_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string Fenstertitel => ResourceManager.GetString("Fenstertitel", Culture);
        internal static string lblKundennummer => ResourceManager.GetString("lblKundennummer", Culture);
        internal static string lblKundenname => ResourceManager.GetString("lblKundenname", Culture);
        internal static string chkAufgabeWirdAbgerechnet => ResourceManager.GetString("chkAufgabeWirdAbgerechnet", Culture);
        internal static string btnAbbrechen => ResourceManager.GetString("btnAbbrechen", Culture);
        internal static string btnSpeichern => ResourceManager.GetString("btnSpeichern", Culture);
        }
    }
    