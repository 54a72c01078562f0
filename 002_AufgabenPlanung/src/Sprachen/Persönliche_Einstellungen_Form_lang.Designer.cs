// Texte des Formulars aus Persönliche_Einstellungen_Form_lang.resx (Deutsch) und Persönliche_Einstellungen_Form_lang.en-GB.resx (Englisch).
    using System.Globalization;
    using System.Resources;

    namespace AufgabenPlanung.Sprachen
    {
        internal class Persönliche_Einstellungen_Form_lang
        {
            static ResourceManager resourceMan;

            internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("AufgabenPlanung.Sprachen.Persönliche_Einstellungen_Form_lang", typeof(Persönliche_Einstellungen_Form_lang).Assembly));

            internal static CultureInfo Culture { get; set; }

            internal static string MsgBoxNeustart => ResourceManager.GetString("MsgBoxNeustart", Culture);
        internal static string MsgBoxNeustartTitle => ResourceManager.GetString("MsgBoxNeustartTitle", Culture);
        internal static string MsgBoxReset => ResourceManager.GetString("MsgBoxReset", Culture);
        internal static string MsgBoxResetTitle => ResourceManager.GetString("MsgBoxResetTitle", Culture);
        internal static string btnDruckAufgabeVorlageReset => ResourceManager.GetString("btnDruckAufgabeVorlageReset", Culture);
        internal static string btnDruckAufgabeVorlageÄndern => ResourceManager.GetString("btnDruckAufgabeVorlageÄndern", Culture);
        internal static string btnDruckAufgabenListeVorlageReset => ResourceManager.GetString("btnDruckAufgabenListeVorlageReset", Culture);
        internal static string btnDruckAufgabenListeVorlageÄndern => ResourceManager.GetString("btnDruckAufgabenListeVorlageÄndern", Culture);
        internal static string btnSpeichern => ResourceManager.GetString("btnSpeichern", Culture);
        internal static string btnSyncNow => ResourceManager.GetString("btnSyncNow", Culture);
        internal static string btn_LayoutReset => ResourceManager.GetString("btn_LayoutReset", Culture);
        internal static string chck_emailOnready => ResourceManager.GetString("chck_emailOnready", Culture);
        internal static string chkNotifyAufgaben => ResourceManager.GetString("chkNotifyAufgaben", Culture);
        internal static string chkNotifyAufgabenEmail => ResourceManager.GetString("chkNotifyAufgabenEmail", Culture);
        internal static string chkNotifyChat => ResourceManager.GetString("chkNotifyChat", Culture);
        internal static string chkNotifyGruppen => ResourceManager.GetString("chkNotifyGruppen", Culture);
        internal static string chkNotifyGruppenEmail => ResourceManager.GetString("chkNotifyGruppenEmail", Culture);
        internal static string chk_ToolTipsAnzeigen => ResourceManager.GetString("chk_ToolTipsAnzeigen", Culture);
        internal static string chk_daueranzeigen => ResourceManager.GetString("chk_daueranzeigen", Culture);
        internal static string chk_emailSenden => ResourceManager.GetString("chk_emailSenden", Culture);
        internal static string chk_show_auslastung => ResourceManager.GetString("chk_show_auslastung", Culture);
        internal static string chk_tobit_sync => ResourceManager.GetString("chk_tobit_sync", Culture);
        internal static string chk_tobit_sync_GRP => ResourceManager.GetString("chk_tobit_sync_GRP", Culture);
        internal static string formTitle => ResourceManager.GetString("formTitle", Culture);
        internal static string gpNotifyAufgaben => ResourceManager.GetString("gpNotifyAufgaben", Culture);
        internal static string gpNotifyGruppen => ResourceManager.GetString("gpNotifyGruppen", Culture);
        internal static string lblAufgabendauer => ResourceManager.GetString("lblAufgabendauer", Culture);
        internal static string lblDruckAufgabe => ResourceManager.GetString("lblDruckAufgabe", Culture);
        internal static string lblDruckAufgabenliste => ResourceManager.GetString("lblDruckAufgabenliste", Culture);
        internal static string lblNotifyInfo => ResourceManager.GetString("lblNotifyInfo", Culture);
        internal static string lblSprache => ResourceManager.GetString("lblSprache", Culture);
        internal static string lblStandardwichtigkeit => ResourceManager.GetString("lblStandardwichtigkeit", Culture);
        internal static string lblTobitSync1 => ResourceManager.GetString("lblTobitSync1", Culture);
        internal static string lblTobitSync2 => ResourceManager.GetString("lblTobitSync2", Culture);
        internal static string lblTobitSyncInfo => ResourceManager.GetString("lblTobitSyncInfo", Culture);
        internal static string lblZeichenGruppenchef => ResourceManager.GetString("lblZeichenGruppenchef", Culture);
        internal static string stiAnsicht => ResourceManager.GetString("stiAnsicht", Culture);
        internal static string stiBenachrichtigungen => ResourceManager.GetString("stiBenachrichtigungen", Culture);
        internal static string stiDrucken => ResourceManager.GetString("stiDrucken", Culture);
        internal static string stiNeueAufgaben => ResourceManager.GetString("stiNeueAufgaben", Culture);
        internal static string stiTobitSync => ResourceManager.GetString("stiTobitSync", Culture);
        }
    }
    