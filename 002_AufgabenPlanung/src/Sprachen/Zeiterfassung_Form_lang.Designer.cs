// Texte des Formulars aus Zeiterfassung_Form_lang.resx (Deutsch) und Zeiterfassung_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Zeiterfassung_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Zeiterfassung_Form_lang", typeof(Zeiterfassung_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string MsgBoxZeiterfassungBeenden => ResourceManager.GetString("MsgBoxZeiterfassungBeenden", Culture);
        internal static string MsgBoxZeiterfassungBeendenTitle => ResourceManager.GetString("MsgBoxZeiterfassungBeendenTitle", Culture);
        internal static string lblMitarbeiterId => ResourceManager.GetString("lblMitarbeiterId", Culture);
        internal static string lblStatusGespeichert => ResourceManager.GetString("lblStatusGespeichert", Culture);
        internal static string lblStatusSpeichern => ResourceManager.GetString("lblStatusSpeichern", Culture);
        }
    }
    