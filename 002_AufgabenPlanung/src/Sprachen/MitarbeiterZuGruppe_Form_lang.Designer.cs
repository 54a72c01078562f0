// Texte des Formulars aus MitarbeiterZuGruppe_Form_lang.resx (Deutsch) und MitarbeiterZuGruppe_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class MitarbeiterZuGruppe_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.MitarbeiterZuGruppe_Form_lang", typeof(MitarbeiterZuGruppe_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string MsgBoxÄnderungErkannt => ResourceManager.GetString("MsgBoxÄnderungErkannt", Culture);
        internal static string MsgBoxÄnderungErkannt_title => ResourceManager.GetString("MsgBoxÄnderungErkannt_title", Culture);
        internal static string btnSchliessen => ResourceManager.GetString("btnSchliessen", Culture);
        internal static string btnSpeichern => ResourceManager.GetString("btnSpeichern", Culture);
        internal static string formTitel => ResourceManager.GetString("formTitel", Culture);
        internal static string gpGruppenZuordnen => ResourceManager.GetString("gpGruppenZuordnen", Culture);
        internal static string lblAktiveGruppen => ResourceManager.GetString("lblAktiveGruppen", Culture);
        internal static string lblInaktiveGruppen => ResourceManager.GetString("lblInaktiveGruppen", Culture);
        internal static string lblMitarbeiterAuswählen => ResourceManager.GetString("lblMitarbeiterAuswählen", Culture);
        }
    }
    