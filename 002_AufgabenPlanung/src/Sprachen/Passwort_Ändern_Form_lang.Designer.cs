// Texte des Formulars aus Passwort_Ändern_Form_lang.resx (Deutsch) und Passwort_Ändern_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Passwort_Ändern_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Passwort_Ändern_Form_lang", typeof(Passwort_Ändern_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string btnAbbruch => ResourceManager.GetString("btnAbbruch", Culture);
        internal static string btnSpeichern => ResourceManager.GetString("btnSpeichern", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string lblAltesPasswort => ResourceManager.GetString("lblAltesPasswort", Culture);
        internal static string lblNeuesPasswort => ResourceManager.GetString("lblNeuesPasswort", Culture);
        internal static string lblNeuesPasswortWDH => ResourceManager.GetString("lblNeuesPasswortWDH", Culture);
        internal static string lbl_fehlerNeu => ResourceManager.GetString("lbl_fehlerNeu", Culture);
        internal static string lbl_fehler_alt => ResourceManager.GetString("lbl_fehler_alt", Culture);
        }
    }
    