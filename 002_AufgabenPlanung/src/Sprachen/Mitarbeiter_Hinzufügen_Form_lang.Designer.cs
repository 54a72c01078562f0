// Texte des Formulars aus Mitarbeiter_Hinzufügen_Form_lang.resx (Deutsch) und Mitarbeiter_Hinzufügen_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Mitarbeiter_Hinzufügen_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Mitarbeiter_Hinzufügen_Form_lang", typeof(Mitarbeiter_Hinzufügen_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string btnAdd => ResourceManager.GetString("btnAdd", Culture);
        internal static string btnAddFromDomäne => ResourceManager.GetString("btnAddFromDomäne", Culture);
        internal static string btnCancel => ResourceManager.GetString("btnCancel", Culture);
        internal static string cbAdmin => ResourceManager.GetString("cbAdmin", Culture);
        internal static string cbShowPassword => ResourceManager.GetString("cbShowPassword", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string gpAddMitarbeiter => ResourceManager.GetString("gpAddMitarbeiter", Culture);
        internal static string lblEmail => ResourceManager.GetString("lblEmail", Culture);
        internal static string lblLoginname => ResourceManager.GetString("lblLoginname", Culture);
        internal static string lblPasswort => ResourceManager.GetString("lblPasswort", Culture);
        }
    }
    