// Die Benutzereinstellungen des Clients: jede Einstellung, die die Formulare lesen und speichern.
using System.Configuration;

namespace AufgabenPlanung.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Setzt vor dem Speichern jede Einstellung auf ihren Wert: Monos Speicher schreibt unveränderte Einstellungen sonst leer.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty einstellung in Properties)
            {
                this[einstellung.Name] = this[einstellung.Name];
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("de-DE")]
        public string LANG_CODE
        {
            get { return (string)this["LANG_CODE"]; }
            set { this["LANG_CODE"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Office2013")]
        public DevComponents.DotNetBar.eStyle StyleManagerStyle
        {
            get { return (DevComponents.DotNetBar.eStyle)this["StyleManagerStyle"]; }
            set { this["StyleManagerStyle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public System.Drawing.Color StyleManagerColorTint
        {
            get { return (System.Drawing.Color)this["StyleManagerColorTint"]; }
            set { this["StyleManagerColorTint"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool my_sendEmail
        {
            get { return (bool)this["my_sendEmail"]; }
            set { this["my_sendEmail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int my_importance
        {
            get { return (int)this["my_importance"]; }
            set { this["my_importance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public float my_duration
        {
            get { return (float)this["my_duration"]; }
            set { this["my_duration"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool DauerAnzeigen
        {
            get { return (bool)this["DauerAnzeigen"]; }
            set { this["DauerAnzeigen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MailAnOffline
        {
            get { return (bool)this["MailAnOffline"]; }
            set { this["MailAnOffline"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool TobitSync
        {
            get { return (bool)this["TobitSync"]; }
            set { this["TobitSync"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public int TobitSyncTime
        {
            get { return (int)this["TobitSyncTime"]; }
            set { this["TobitSyncTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int Anz_Gruppenchef_Zeichen
        {
            get { return (int)this["Anz_Gruppenchef_Zeichen"]; }
            set { this["Anz_Gruppenchef_Zeichen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool chk_show_auslastung_bei_eigenen
        {
            get { return (bool)this["chk_show_auslastung_bei_eigenen"]; }
            set { this["chk_show_auslastung_bei_eigenen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool notifyNeueGruppenaufgabe
        {
            get { return (bool)this["notifyNeueGruppenaufgabe"]; }
            set { this["notifyNeueGruppenaufgabe"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool notifyNeueChatnachricht
        {
            get { return (bool)this["notifyNeueChatnachricht"]; }
            set { this["notifyNeueChatnachricht"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool notifyNeueAufgabe
        {
            get { return (bool)this["notifyNeueAufgabe"]; }
            set { this["notifyNeueAufgabe"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool notifyAufgabenEmail
        {
            get { return (bool)this["notifyAufgabenEmail"]; }
            set { this["notifyAufgabenEmail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool notifyGruppenEmail
        {
            get { return (bool)this["notifyGruppenEmail"]; }
            set { this["notifyGruppenEmail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100")]
        public int fontSizePercentage
        {
            get { return (int)this["fontSizePercentage"]; }
            set { this["fontSizePercentage"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ToolTipsAnzeigen
        {
            get { return (bool)this["ToolTipsAnzeigen"]; }
            set { this["ToolTipsAnzeigen"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowTipOfTheDay
        {
            get { return (bool)this["ShowTipOfTheDay"]; }
            set { this["ShowTipOfTheDay"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.0.0")]
        public string skipVersion
        {
            get { return (string)this["skipVersion"]; }
            set { this["skipVersion"] = value; }
        }

        /// <summary>
        /// Die Domäne (der Verzeichnisserver) für "Aus Domäne"; leer: die Domäne der Windows-Sitzung
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Domäne
        {
            get { return (string)this["Domäne"]; }
            set { this["Domäne"] = value; }
        }

        /// <summary>
        /// Server und Port des letzten Starts mit Server auf der Befehlszeile; ohne Server startet der Client mit ihnen
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string Server
        {
            get { return (string)this["Server"]; }
            set { this["Server"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5698")]
        public ushort Port
        {
            get { return (ushort)this["Port"]; }
            set { this["Port"] = value; }
        }
    }
}
