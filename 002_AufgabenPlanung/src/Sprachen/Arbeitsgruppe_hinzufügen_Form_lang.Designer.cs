// Texte des Formulars aus Arbeitsgruppe_hinzufügen_Form_lang.resx (Deutsch) und Arbeitsgruppe_hinzufügen_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Arbeitsgruppe_hinzufügen_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Arbeitsgruppe_hinzufügen_Form_lang", typeof(Arbeitsgruppe_hinzufügen_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string btnAdd => ResourceManager.GetString("btnAdd", Culture);
        internal static string btnCancel => ResourceManager.GetString("btnCancel", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string gpGruppeHinzufügen => ResourceManager.GetString("gpGruppeHinzufügen", Culture);
        internal static string lblGruppenchef => ResourceManager.GetString("lblGruppenchef", Culture);
        internal static string lblGruppenname => ResourceManager.GetString("lblGruppenname", Culture);
        }
    }
    