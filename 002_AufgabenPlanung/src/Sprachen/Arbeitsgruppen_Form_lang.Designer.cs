// Texte des Formulars aus Arbeitsgruppen_Form_lang.resx (Deutsch) und Arbeitsgruppen_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Arbeitsgruppen_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Arbeitsgruppen_Form_lang", typeof(Arbeitsgruppen_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string MsgBoxArbeitsgruppeLöschenAbgebrochen => ResourceManager.GetString("MsgBoxArbeitsgruppeLöschenAbgebrochen", Culture);
        internal static string MsgBoxArbeitsgruppeLöschenAbgebrochenTitle => ResourceManager.GetString("MsgBoxArbeitsgruppeLöschenAbgebrochenTitle", Culture);
        internal static string MsgBoxBestätigungLöschen => ResourceManager.GetString("MsgBoxBestätigungLöschen", Culture);
        internal static string MsgBoxBestätigungLöschenTitle => ResourceManager.GetString("MsgBoxBestätigungLöschenTitle", Culture);
        internal static string btnAddArbeitsgruppe => ResourceManager.GetString("btnAddArbeitsgruppe", Culture);
        internal static string btnClose => ResourceManager.GetString("btnClose", Culture);
        internal static string btnDeleteArbeitsgruppe => ResourceManager.GetString("btnDeleteArbeitsgruppe", Culture);
        internal static string btnSave => ResourceManager.GetString("btnSave", Culture);
        internal static string error_gruppenchef_empty => ResourceManager.GetString("error_gruppenchef_empty", Culture);
        internal static string error_gruppenchef_empty_title => ResourceManager.GetString("error_gruppenchef_empty_title", Culture);
        internal static string error_gruppenname_empty => ResourceManager.GetString("error_gruppenname_empty", Culture);
        internal static string error_gruppenname_empty_title => ResourceManager.GetString("error_gruppenname_empty_title", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string gpArbeitsgruppe => ResourceManager.GetString("gpArbeitsgruppe", Culture);
        internal static string lblGruppenchef => ResourceManager.GetString("lblGruppenchef", Culture);
        internal static string lblGruppenname => ResourceManager.GetString("lblGruppenname", Culture);
        internal static string lblID => ResourceManager.GetString("lblID", Culture);
        }
    }
    