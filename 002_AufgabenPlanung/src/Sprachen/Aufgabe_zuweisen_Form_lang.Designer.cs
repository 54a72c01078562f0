// Texte des Formulars aus Aufgabe_zuweisen_Form_lang.resx (Deutsch) und Aufgabe_zuweisen_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Aufgabe_zuweisen_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Aufgabe_zuweisen_Form_lang", typeof(Aufgabe_zuweisen_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string MsgBoxAufgabeLöschen => ResourceManager.GetString("MsgBoxAufgabeLöschen", Culture);
        internal static string MsgBoxAufgabeLöschenTitle => ResourceManager.GetString("MsgBoxAufgabeLöschenTitle", Culture);
        internal static string btnLöschen => ResourceManager.GetString("btnLöschen", Culture);
        internal static string btnZuweisen => ResourceManager.GetString("btnZuweisen", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string lblTitle => ResourceManager.GetString("lblTitle", Culture);
        internal static string lblVerteilen => ResourceManager.GetString("lblVerteilen", Culture);
        internal static string rbArbeitsgruppen => ResourceManager.GetString("rbArbeitsgruppen", Culture);
        internal static string rbMitarbeiter => ResourceManager.GetString("rbMitarbeiter", Culture);
        }
    }
    