/*
 * Keeps the server settings in a registry key under HKEY_LOCAL_MACHINE and loads them into a
 * ServerConfig struct. When the key is missing, the constructor first creates it with every
 * default from the keys dictionary. LoadConfig then walks the same dictionary, writes any single
 * value that is still absent, and copies each stored value into the matching struct field. The
 * dictionary therefore drives both the defaults and the set of settings that are read. A new
 * setting needs an entry there, a field, and a case in LoadConfig.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using EmailHandler;
using System.IO;

namespace AufgabenLibrary.ServerLibrary.ServerConfig
{
    public class ServerConfiguration
    {
        #region Konfigiguration ServerConfig
        /// <summary>
        /// Each field matches the registry value of the same name, except LetzterArbeitsTag, which
        /// is read from the value LetzterArbeitstag.
        /// </summary>
        public struct ServerConfig
        {
            public string ServerHost;
            public int ServerPort;
            public bool ReportErrors;

            public string DbServer;
            public string DbName;
            public string DbUser;
            public string DbPass;

            public int ANZEIGE_ERLEDIGTE_AUFGABEN_LIMIT;

            public int KARUSSELL_DENY_LIMIT;
            public int KARUSSELL_ZEIT;
            public int KARUSSELL_ANNAHMEPFLICHT_PROZENT;

            public string SMTP_HOST;
            public string SMTP_USER;
            public string SMTP_PASSWORT;
            public int SMTP_PORT;
            public bool SMTP_USE_SSL;
            public string SMTP_ABSENDE_EMAIL;
            public string SMTP_ABSENDE_NAME;

            /// <summary>
            /// Set from the stored text: SMTP and MAPI map to those services, and any other text
            /// maps to EmailDienst.None.
            /// </summary>
            public EmailDienst MAIL_VERFAHREN;

            public string DynDNSUrl;

            public bool UseDefaultLogPath;
            public string LogPath;

            public int MaxLogfileSize;
            public bool DebugLogging;

            /// <summary>
            /// Falls back to Friday when the stored text is not a day name.
            /// </summary>
            public DayOfWeek LetzterArbeitsTag;
        }
        #endregion

        #region Registry
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE. Every read and write below opens this subkey anew and
        /// disposes it after a single operation.
        /// </summary>
        private const string reg_key_path = @"SOFTWARE\AufgabenServer";
        #endregion

        #region ServerConfig
        private ServerConfig serverConfig = new ServerConfig();
        /// <summary>
        /// Returns a copy of the struct, so changing fields on the result does not alter the loaded
        /// settings. Call LoadConfig again to pick up registry changes.
        /// </summary>
        public ServerConfig ServerKonfiguration
        {
            get { return serverConfig; }
        }
        #endregion

        #region Konfigurierbare DefaultKeys
        /// <summary>
        /// Holds the defaults and the list of settings in one place. Integers are stored as DWORD
        /// values, which the (int) casts in LoadConfig rely on. Booleans and enum values are stored
        /// as text, which is why they are read with Convert.ToBoolean or compared by name. DbName
        /// defaults to a file in the application's base directory, evaluated when the instance is
        /// built. Color is never written and has no case in LoadConfig, so it has no effect.
        /// </summary>
        private readonly Dictionary<string, object> keys = new Dictionary<string, object>()
            {
                {"ServerHost", "" },
                { "ServerPort", 5698 },
                { "ReportErrors", true },
                { "DbServer", "localhost" },
                { "DbName", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aufgaben.FDB") },
                { "DbUser", "SYSDBA" },
                { "DbPass", "masterkey" },
                {"ANZEIGE_ERLEDIGTE_AUFGABEN_LIMIT", 25 },
                {"KARUSSELL_DENY_LIMIT", 5 },
                {"KARUSSELL_ZEIT", 5 },
                {"KARUSSELL_ANNAHMEPFLICHT_PROZENT", 20 },

                { "SMTP_HOST", ""},
                { "SMTP_USER", "" },
                { "SMTP_PASSWORT", "" },
                { "SMTP_PORT", 25 },
                { "SMTP_USE_SSL", false },
                { "SMTP_ABSENDE_EMAIL", "" },
                { "SMTP_ABSENDE_NAME", "" },

                { "MAIL_VERFAHREN", EmailDienst.SMTP },

                { "DynDNSUrl", "" },
                { "Color", "" },

                {"UseDefaultLogPath", true },
                {"LogPath", "" },
                { "MaxLogfileSize", 5 },
                { "DebugLogging", false },

                { "LetzterArbeitstag", DayOfWeek.Friday },
            };
        #endregion

        #region ServerConfiguration Konstruktor
        /// <summary>
        /// Creating the whole key first gives a fresh installation every default in one pass.
        /// LoadConfig then only has to fill in values added later.
        /// </summary>
        public ServerConfiguration()
        {
            // Key nicht angelegt -> default ServerConfig anlegen
            if (RegKeyExists() == false)
            {
                // Default ServerConfig anlegen
                CreateDefaultKey();
            }

            // ServerConfig laden
            LoadConfig();
        }
        #endregion

        #region LoadConfig
        /// <summary>
        /// Walks the dictionary once per setting in insertion order. A value missing from the
        /// existing key is written with its default before it is read, so the GetKeyValue calls
        /// below find a value. Example: if only ServerPort was deleted, it is rewritten as 5698 and
        /// then read back as 5698.
        /// </summary>
        public void LoadConfig()
        {
            foreach (KeyValuePair<string, object> pair in keys)
            {
                // Key nicht vorhanden -> anlegen
                if (KeyExists(pair.Key) == false && pair.Key != "Color") WriteKeyValue(pair);

                switch (pair.Key)
                {
                    case "ServerHost":
                        serverConfig.ServerHost = GetKeyValue(pair.Key).ToString();
                        break;
                    case "ServerPort":
                        // The cast succeeds only for DWORD values; a value changed by hand to
                        // another registry type throws InvalidCastException here.
                        serverConfig.ServerPort = (int)GetKeyValue(pair.Key);
                        break;
                    case "ReportErrors":
                        // Stored as the text True or False, which Convert.ToBoolean parses without
                        // regard to case.
                        serverConfig.ReportErrors = Convert.ToBoolean(GetKeyValue(pair.Key));
                        break;
                    case "DbServer":
                        serverConfig.DbServer = GetKeyValue(pair.Key).ToString();
                        break;
                    case "DbName":
                        serverConfig.DbName = GetKeyValue(pair.Key).ToString();
                        break;
                    case "DbUser":
                        serverConfig.DbUser = GetKeyValue(pair.Key).ToString();
                        break;
                    case "DbPass":
                        serverConfig.DbPass = GetKeyValue(pair.Key).ToString();
                        break;
                    case "ANZEIGE_ERLEDIGTE_AUFGABEN_LIMIT":
                        serverConfig.ANZEIGE_ERLEDIGTE_AUFGABEN_LIMIT = (int)GetKeyValue(pair.Key);
                        break;

                    case "KARUSSELL_DENY_LIMIT":
                        serverConfig.KARUSSELL_DENY_LIMIT = (int)GetKeyValue(pair.Key);
                        break;

                    case "KARUSSELL_ZEIT":
                        serverConfig.KARUSSELL_ZEIT = (int)GetKeyValue(pair.Key);
                        break;

                    case "KARUSSELL_ANNAHMEPFLICHT_PROZENT":
                        serverConfig.KARUSSELL_ANNAHMEPFLICHT_PROZENT = (int)GetKeyValue(pair.Key);
                        break;

                    case "SMTP_HOST":
                        serverConfig.SMTP_HOST = GetKeyValue(pair.Key).ToString();
                        break;
                    case "SMTP_USER":
                        serverConfig.SMTP_USER = GetKeyValue(pair.Key).ToString();
                        break;
                    case "SMTP_PASSWORT":
                        // The stored value goes through Crypter.Decrypt, so whatever writes this
                        // value must store it in the form Crypter.Decrypt accepts.
                        serverConfig.SMTP_PASSWORT = Crypter.Decrypt(GetKeyValue(pair.Key).ToString());
                        break;
                    case "SMTP_PORT":
                        serverConfig.SMTP_PORT = (int)GetKeyValue(pair.Key);
                        break;
                    case "SMTP_USE_SSL":
                        serverConfig.SMTP_USE_SSL = Convert.ToBoolean(GetKeyValue(pair.Key));
                        break;
                    case "SMTP_ABSENDE_EMAIL":
                        serverConfig.SMTP_ABSENDE_EMAIL = GetKeyValue(pair.Key).ToString();
                        break;
                    case "SMTP_ABSENDE_NAME":
                        serverConfig.SMTP_ABSENDE_NAME = GetKeyValue(pair.Key).ToString();
                        break;

                    case "MAIL_VERFAHREN":
                        // Reads the value up to twice and compares its text with the enum names.
                        // The match is case-sensitive, so smtp, for example, ends up as
                        // EmailDienst.None.
                        serverConfig.MAIL_VERFAHREN = (GetKeyValue(pair.Key).ToString() == "SMTP") ? EmailDienst.SMTP : ((GetKeyValue(pair.Key).ToString() == "MAPI") ? EmailDienst.MAPI : EmailDienst.None);
                        break;
                    case "DynDNSUrl":
                        serverConfig.DynDNSUrl = GetKeyValue(pair.Key).ToString();
                        break;
                    case "UseDefaultLogPath":
                        serverConfig.UseDefaultLogPath = Convert.ToBoolean(GetKeyValue(pair.Key));
                        break;
                    case "LogPath":
                        serverConfig.LogPath = GetKeyValue(pair.Key).ToString();
                        break;
                    case "MaxLogfileSize":
                        serverConfig.MaxLogfileSize = (int)GetKeyValue(pair.Key);
                        break;
                    case "DebugLogging":
                        serverConfig.DebugLogging = Convert.ToBoolean(GetKeyValue(pair.Key));
                        break;
                    case "LetzterArbeitstag":
                        // Compares the stored text exactly with the DayOfWeek names. The default
                        // written from the dictionary is the text Friday, and anything
                        // unrecognised also becomes Friday.
                        switch (GetKeyValue(pair.Key).ToString())
                        {
                            case nameof(DayOfWeek.Monday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Monday;
                                break;
                            case nameof(DayOfWeek.Tuesday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Tuesday;
                                break;
                            case nameof(DayOfWeek.Wednesday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Wednesday;
                                break;
                            case nameof(DayOfWeek.Thursday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Thursday;
                                break;
                            case nameof(DayOfWeek.Friday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Friday;
                                break;
                            case nameof(DayOfWeek.Saturday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Saturday;
                                break;
                            case nameof(DayOfWeek.Sunday):
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Sunday;
                                break;
                            default:
                                serverConfig.LetzterArbeitsTag = DayOfWeek.Friday;
                                break;
                        }
                        break;
                    // Reached only by Color, the one dictionary entry without a field.
                    default:
                        break;
                }
            }
        }
        #endregion

        #region KeyExists
        /// <summary>
        /// Opens the subkey read-only and reports whether the named value exists. It relies on the
        /// subkey already existing, which the constructor ensures before LoadConfig first runs.
        /// </summary>
        public bool KeyExists(string keyName)
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(reg_key_path))
                return Key.GetValue(keyName) != null;
        }
        #endregion

        #region DeleteKey
        /// <summary>
        /// Checks first because RegistryKey.DeleteValue throws when the value is missing. A deleted
        /// value gets its default back on the next LoadConfig.
        /// </summary>
        public void DeleteKey(string keyName)
        {
            if (KeyExists(keyName) == true)
            {
                using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(reg_key_path, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    Key.DeleteValue(keyName);
            }
        }
        #endregion

        #region GetKeyValue
        /// <summary>
        /// CreateSubKey opens the key, or creates it when it is missing. The result is null for an
        /// absent value.
        /// </summary>
        private object GetKeyValue(string keyName)
        {
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(reg_key_path, RegistryKeyPermissionCheck.ReadWriteSubTree))
                return Key.GetValue(keyName);
        }
        #endregion

        #region WriteKeyValue
        /// <summary>
        /// The registry type follows the .NET type of the value: int becomes a DWORD, strings stay
        /// strings, and other types such as bool or enums are written as their text.
        /// </summary>
        public void WriteKeyValue(KeyValuePair<string, object> keyValuePair)
        {
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(reg_key_path, RegistryKeyPermissionCheck.ReadWriteSubTree))
                Key.SetValue(keyValuePair.Key, keyValuePair.Value);
        }
        #endregion

        #region RegKeyExists
        /// <summary>
        /// Returns false only when the subkey itself is missing; single values are checked by
        /// KeyExists.
        /// </summary>
        private bool RegKeyExists()
        {
            using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(reg_key_path))
                return Key != null;
        }
        #endregion

        #region CreateDefaultKey
        /// <summary>
        /// Writes every default except Color within one opened key. Called only from the
        /// constructor, when the subkey did not exist before.
        /// </summary>
        private void CreateDefaultKey()
        {
            using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(reg_key_path, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                foreach (KeyValuePair<string, object> pair in keys)
                {
                    if (pair.Key == "Color")
                    {
                        continue;
                    }

                    Key.SetValue(pair.Key, pair.Value);
                }
            }
        }
        #endregion
    }
}
