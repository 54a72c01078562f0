using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenPlanung.Hilfsklassen;
using AufgabenPlanung.Zeiterfassung;
using DevComponents.DotNetBar;

namespace AufgabenPlanung
{
    /// <summary>
    /// Startet den Client: AufgabenPlanung.exe [Server [Port [Benutzer [Passwort]]]]; ohne Server und Port gelten die
    /// des letzten Starts, ohne Benutzer meldet DomainLogin mit dem Windows-Konto an.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Die Verbindung zum AufgabenServer, die alle Formulare nutzen
        /// </summary>
        public static AufgabenApi AufgabenApi { get; private set; }

        /// <summary>
        /// Wird von Zeiterfassung_Fehlerhafter_Logout_Form gesetzt: die beim letzten Mal nicht beendete
        /// Zeiterfassung läuft im Hauptfenster weiter.
        /// </summary>
        public static bool zeiterfassungLäuftWeiter = false;

        /// <summary>
        /// Die beim Start gefundene, noch laufende Zeiterfassung (oder null)
        /// </summary>
        public static AufgabenLibrary.Library.Zeiterfassung aktiveZeiterfassung;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.CurrentCulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LANG_CODE);

            string host = args.Length > 0 ? args[0] : Properties.Settings.Default.Server;
            ushort port = args.Length > 1 ? ushort.Parse(args[1]) : Properties.Settings.Default.Port;
            Properties.Settings.Default.Server = host;
            Properties.Settings.Default.Port = port;
            Properties.Settings.Default.Save();

            AufgabenApi = new AufgabenApi(host, port);
            if (!AufgabenApi.Connect())
            {
                MessageBox.Show($"Der AufgabenServer {host}:{port} ist nicht erreichbar.", "Keine Verbindung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool angemeldet = args.Length > 2 ? AufgabenApi.Login(args[2], args.Length > 3 ? args[3] : "") : AufgabenApi.DomainLogin();
            if (!angemeldet)
            {
                MessageBox.Show("Die Anmeldung ist fehlgeschlagen. Bitte prüfen Sie Benutzername und Passwort.", "Anmeldung fehlgeschlagen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AufgabenApi.Disconnect();
                return;
            }

            UpdateSearch updateSearch = new UpdateSearch(AufgabenApi);
            if (updateSearch.IsUpdateAvailable())
            {
                updateSearch.StartUpdate();
            }

            aktiveZeiterfassung = AufgabenApi.GetAktiveZeiterfassung();
            if (aktiveZeiterfassung != null)
            {
                new Zeiterfassung_Fehlerhafter_Logout_Form(aktiveZeiterfassung).ShowDialog();
            }

            SetStyleManagerStyle(Properties.Settings.Default.StyleManagerStyle, Properties.Settings.Default.StyleManagerColorTint);
            Application.Run(new Aufgabenplanung_Form());
            AufgabenApi.Disconnect();
        }

        /// <summary>
        /// Setzt das Design aller Fenster und merkt es in den Einstellungen.
        /// </summary>
        public static void SetStyleManagerStyle(eStyle style, Color tint)
        {
            StyleManager.Style = style;
            StyleManager.ColorTint = tint;
            Properties.Settings.Default.StyleManagerStyle = style;
            Properties.Settings.Default.StyleManagerColorTint = tint;
            Properties.Settings.Default.Save();
        }
    }
}
