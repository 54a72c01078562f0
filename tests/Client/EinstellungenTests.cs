/*
 * Drives the personal settings dialog against the shared test server. The tests check that every
 * option is saved and shown again, that style, font size and language apply at once, and that
 * print templates stay the same on client and server. MitHauptfenster wraps each test: it
 * redirects the per-user folders to a fresh temporary folder, snapshots every client setting, logs
 * in as admin, sets a fixed baseline and opens the main window. Its finally block restores
 * settings, environment, culture and style. The tests check results by reading files, reloading
 * settings or opening a second dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenPlanung;
using DevComponents.DotNetBar;
using Xunit;
using static AufgabenTests.Client.DialogTreiber;

namespace AufgabenTests.Client
{
    /// <summary>
    /// Persoenliche_Einstellungen gegen den Testserver. Die Einstellungen des Benutzers bleiben unberührt:
    /// ApplicationData und LocalApplicationData zeigen während des Tests auf einen eigenen Ordner (XDG_CONFIG_HOME,
    /// XDG_DATA_HOME, die Mono bei jedem Aufruf liest), und alle Werte werden am Ende zurückgesetzt und gespeichert.
    /// </summary>
    [Collection("Server")]
    public class EinstellungenTests
    {
        readonly ServerFixture server;

        public EinstellungenTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>Einstellung und das Kontrollkästchen, das sie zeigt.</summary>
        static readonly Dictionary<string, string> Kästchen = new Dictionary<string, string>
        {
            ["my_sendEmail"] = "chck_emailOnready", ["DauerAnzeigen"] = "chk_daueranzeigen", ["MailAnOffline"] = "chk_emailSenden",
            ["chk_show_auslastung_bei_eigenen"] = "chk_show_auslastung", ["notifyNeueGruppenaufgabe"] = "chkNotifyGruppen",
            ["notifyNeueChatnachricht"] = "chkNotifyChat", ["notifyNeueAufgabe"] = "chkNotifyAufgaben",
            ["notifyAufgabenEmail"] = "chkNotifyAufgabenEmail", ["notifyGruppenEmail"] = "chkNotifyGruppenEmail", ["ToolTipsAnzeigen"] = "chk_ToolTipsAnzeigen",
        };

        /// <summary>
        /// Server copy of a template in the server's build output; compared with the client copy to
        /// see that edits and resets arrived.
        /// </summary>
        static string VorlageAmServer(string datei) => Path.Combine(ServerFixture.RepoPfad, "004_AufgabenServer", "bin", "Debug", "net48", "Druckvorlagen", datei);
        static string VorlageAmClient(string datei) => Path.Combine(Druckvorlagen.Verzeichnis, datei);

        /// <summary>Meldet an, öffnet das Hauptfenster und führt test in eigenen Benutzerordnern aus; stellt danach alles wieder her.</summary>
        void MitHauptfenster(Action<Aufgabenplanung_Form, string> test)
        {
            // A Guid in N format (32 hex digits, no dashes) gives each run its own folder, so
            // leftovers of earlier runs cannot mix in.
            var ordner = Path.Combine(Path.GetTempPath(), "einstellungen-" + Guid.NewGuid().ToString("N"));
            var xdg = new[] { "XDG_CONFIG_HOME", "XDG_DATA_HOME" };
            // Kept in the same order as xdg; an unset variable reads as null, and setting null
            // back in the finally block removes it again.
            var vorherXdg = xdg.Select(Environment.GetEnvironmentVariable).ToArray();
            foreach (var name in xdg)
                Environment.SetEnvironmentVariable(name, Path.Combine(ordner, name));
            var einstellungen = ClientEinstellungen;
            // Every setting is copied by name before anything is written, so the finally block can
            // put back exactly these values, including those the dialog saves.
            var vorher = einstellungen.Properties.Cast<System.Configuration.SettingsProperty>().ToDictionary(p => p.Name, p => einstellungen[p.Name]);
            // Culture and style are process-wide state that the dialog's choices change, so they
            // are saved for the next test.
            var kultur = Thread.CurrentThread.CurrentCulture;
            var stil = StyleManager.Style;
            var api = new AufgabenApi("127.0.0.1", server.Port);
            try
            {
                // Fails the test before the window or dialog writes anything if the redirect did
                // not take effect.
                Assert.StartsWith(ordner, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                Assert.StartsWith(ordner, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                Assert.True(api.Login("admin", "admin"));
                SetzeApi(api);
                // Fixed baseline of no tip window, German, 100 % font and Office 2013 style. It
                // lets the first test see the title change and the font grow from a known size.
                einstellungen["ShowTipOfTheDay"] = false;
                einstellungen["LANG_CODE"] = "de-DE";
                einstellungen["fontSizePercentage"] = 100;
                einstellungen["StyleManagerStyle"] = eStyle.Office2013;
                using (var hauptfenster = new Aufgabenplanung_Form())
                {
                    hauptfenster.Show();
                    test(hauptfenster, ordner);
                }
            }
            finally
            {
                api.Disconnect();
                // Save runs before the variables are restored, so it writes into the temporary
                // folder deleted below.
                foreach (var wert in vorher)
                    einstellungen[wert.Key] = wert.Value;
                einstellungen.Save();
                for (int i = 0; i < xdg.Length; i++)
                    Environment.SetEnvironmentVariable(xdg[i], vorherXdg[i]);
                // The chained assignment sets both the UI culture and the formatting culture to
                // the saved CurrentCulture.
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = kultur;
                StyleManager.Style = stil;
                // Only IOException is ignored, such as a file still open; the folder then stays
                // behind, and other exceptions still fail the test.
                try { Directory.Delete(ordner, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Picks the item whose reflected Value equals prozent, e.g. 150 for 150 %; Single throws
        /// if none or several match.
        /// </summary>
        static object Schriftgröße(ComboBox box, int prozent) => box.Items.Cast<object>().Single(i => (int)Feld(i, "Value") == prozent);

        [Fact]
        public void Einstellungen_JedeOptionGespeichertUndWiedergezeigt_DesignSchriftSpracheSofort()
        {
            MitHauptfenster((hauptfenster, _) =>
            {
                var einstellungen = ClientEinstellungen;
                var grundgröße = hauptfenster.Font.Size;
                using (var dialog = new Persoenliche_Einstellungen(hauptfenster))
                {
                dialog.Show();
                // German title, kept to prove that choosing English retitles the open dialog at
                // once.
                var deutscherTitel = dialog.Text;
                // Each box gets the opposite of its stored value, so every box is proved to be
                // saved whichever value it had.
                foreach (var k in Kästchen)
                    Feld<CheckBox>(dialog, k.Value).Checked = !(bool)einstellungen[k.Key];
                // Settings are still unsaved here, so negating them gives the values the boxes now
                // show.
                var erwartet = Kästchen.ToDictionary(k => k.Key, k => !(bool)einstellungen[k.Key]);
                Feld<NumericUpDown>(dialog, "numericUpDown1").Value = 5;
                Feld<NumericUpDown>(dialog, "numericUpDown2").Value = 4;

                // Theme, font and language apply on selection, before saving; the dark theme turns
                // the dialog background to RGB 45, 45, 48.
                Feld<ComboBox>(dialog, "cbTheme").SelectedItem = eStyle.VisualStudio2012Dark;
                Assert.Equal(eStyle.VisualStudio2012Dark, StyleManager.Style);
                Assert.Equal(Color.FromArgb(45, 45, 48).ToArgb(), dialog.BackColor.ToArgb());
                var schrift = Feld<ComboBox>(dialog, "comboBoxEx1");
                schrift.SelectedItem = Schriftgröße(schrift, 150);
                // With a base of 9 points, 150 % must give 13.5 points on the main window,
                // compared to two decimals.
                Assert.Equal(grundgröße * 1.5f, hauptfenster.Font.Size, 2);
                var sprache = Feld<ComboBox>(dialog, "cbSprache");
                sprache.SelectedItem = Feld(dialog, "cbItemEnglisch");
                Assert.Equal(Sprache("Persönliche_Einstellungen_Form_lang", "formTitle"), dialog.Text);
                Assert.NotEqual(deutscherTitel, dialog.Text);
                // Written and later parsed in the current culture, so the decimal separator
                // matches whichever culture is active.
                Feld<TextBox>(dialog, "tb_dauer").Text = 2.5f.ToString(CultureInfo.CurrentCulture);
                Rufe(dialog, "Btn_save_Click");
                Assert.True(dialog.IsDisposed || !dialog.Visible);

                // Reload rereads what Save wrote, so these checks prove the values reached the
                // file.
                einstellungen.Reload();
                Assert.Equal("en-gb", einstellungen["LANG_CODE"]);
                Assert.Equal(2.5f, (float)einstellungen["my_duration"]);
                // A fresh dialog must load every saved value, the English title included.
                using (var wieder = new Persoenliche_Einstellungen(hauptfenster))
                {
                    foreach (var k in Kästchen)
                        Assert.True(erwartet[k.Key] == Feld<CheckBox>(wieder, k.Value).Checked, k.Key);
                    Assert.Equal(5, Feld<NumericUpDown>(wieder, "numericUpDown1").Value);
                    Assert.Equal(4, Feld<NumericUpDown>(wieder, "numericUpDown2").Value);
                    Assert.Equal(2.5f, float.Parse(Feld<TextBox>(wieder, "tb_dauer").Text, CultureInfo.CurrentCulture));
                    Assert.Equal(eStyle.VisualStudio2012Dark, Feld<ComboBox>(wieder, "cbTheme").SelectedItem);
                    Assert.Equal(150, (int)Feld(Feld<ComboBox>(wieder, "comboBoxEx1").SelectedItem, "Value"));
                    Assert.Same(Feld(wieder, "cbItemEnglisch"), Feld<ComboBox>(wieder, "cbSprache").SelectedItem);
                    Assert.Equal(dialog.Text, wieder.Text);
                }
                }
            });
        }

        [Fact]
        public void Druckvorlagen_BearbeitenUndZuruecksetzen_ClientUndServerGleich()
        {
            MitHauptfenster((hauptfenster, _) =>
            {
                // Fertig at the end proves every queued designer answer was used.
                using (var treiber = new DialogTreiber())
                using (var dialog = new Persoenliche_Einstellungen(hauptfenster))
                {
                    dialog.Show();
                    // Edits one template in its designer with a unique text; the client file is
                    // checked at once, the server copy is waited for.
                    void Bearbeite(string knopf, string datei)
                    {
                        var text = "Vorlage " + Guid.NewGuid();
                        treiber.Dann("Form", designer =>
                        {
                            Thread.Sleep(1100); // die Zeit der Datei ist sekundengenau
                            designer.Controls["tbProjekt"].Text = text;
                            ((Button)designer.Controls["btnSpeichern"]).PerformClick();
                        });
                        Rufe(dialog, knopf);
                        Assert.Equal(text, File.ReadAllText(VorlageAmClient(datei)));
                        Warte(() => File.ReadAllText(VorlageAmServer(datei)) == text, "bearbeitete Vorlage am Server: " + datei);
                    }
                    // The server must hold the client's content and the write time the client
                    // reports for that type. A name starting with Aufgabenliste selects the list
                    // type, so Aufgabe.lst selects the single-task type.
                    void Gleich(string datei) => Warte(() => File.ReadAllText(VorlageAmServer(datei)) == File.ReadAllText(VorlageAmClient(datei))
                        && File.GetLastWriteTimeUtc(VorlageAmServer(datei)) == Druckvorlagen.GetVorlageDateTime(datei.StartsWith("Aufgabenliste") ? DruckvorlageType.Aufgabenliste : DruckvorlageType.Aufgabe), "gleiche Vorlage: " + datei);

                    Bearbeite("BtnDruckAufgabeVorlageÄndern_Click", "Aufgabe.lst");
                    Gleich("Aufgabe.lst");
                    Bearbeite("BtnDruckAufgabenListeVorlageÄndern_Click", "Aufgabenliste.lst");
                    Gleich("Aufgabenliste.lst");

                    // Passing a full second gives the reset a timestamp different from the last
                    // edit, so Gleich cannot pass on the old file.
                    Thread.Sleep(1100);
                    Rufe(dialog, "BtnDruckAufgabeVorlageReset_Click");
                    Rufe(dialog, "BtnDruckAufgabenListeVorlageReset_Click");
                    Warte(() => File.ReadAllText(VorlageAmServer("Aufgabe.lst")) == "" && File.ReadAllText(VorlageAmServer("Aufgabenliste.lst")) == "", "Standardvorlagen am Server");
                    Gleich("Aufgabe.lst");
                    Gleich("Aufgabenliste.lst");
                    Assert.True(treiber.Fertig);
                }
            });
        }

        /// <summary>
        /// Die Regeln darunter: eine ältere Vorlage des Clients wird vor dem Bearbeiten durch die des Servers ersetzt,
        /// ein Abbruch im Designer ändert nichts; das Zurücksetzen des Layouts löscht die Ordner des Herstellers und
        /// verlangt den Neustart; eine nicht angebotene Schriftgröße zeigt 100 %, eine unbekannte Sprache Deutsch;
        /// ein Dialog ohne Änderung verlangt keinen Neustart.
        /// </summary>
        [Fact]
        public void Einstellungen_AeltereVorlageVomServer_LayoutZuruecksetzen_Vorgaben()
        {
            MitHauptfenster((hauptfenster, ordner) =>
            {
                using (var treiber = new DialogTreiber())
                using (var dialog = new Persoenliche_Einstellungen(hauptfenster))
                {
                    dialog.Show();
                    Druckvorlagen.GetVorlageDateTime(DruckvorlageType.Aufgabe);
                    var amServer = File.ReadAllText(VorlageAmServer("Aufgabe.lst"));
                    // Other content and a write time one hour back make the client copy older than
                    // the server copy.
                    File.WriteAllText(VorlageAmClient("Aufgabe.lst"), "alt");
                    File.SetLastWriteTimeUtc(VorlageAmClient("Aufgabe.lst"), DateTime.UtcNow.AddHours(-1));
                    string imDesigner = null;
                    // The designer records what it opened with, changes the text and cancels, so
                    // nothing may be written.
                    treiber.Dann("Form", designer =>
                    {
                        imDesigner = designer.Controls["tbProjekt"].Text;
                        designer.Controls["tbProjekt"].Text = "verworfen";
                        ((Button)designer.Controls["btnAbbrechen"]).PerformClick();
                    });
                    Rufe(dialog, "BtnDruckAufgabeVorlageÄndern_Click");
                    // The designer saw the server content, the client copy was replaced before
                    // editing, and the cancel left both copies as they were.
                    Assert.Equal(amServer, imDesigner);
                    Assert.Equal(amServer, File.ReadAllText(VorlageAmClient("Aufgabe.lst")));
                    Assert.Equal(amServer, File.ReadAllText(VorlageAmServer("Aufgabe.lst")));

                    var herstellerOrdner = new[] { Environment.SpecialFolder.ApplicationData, Environment.SpecialFolder.LocalApplicationData }
                        .Select(f => Path.Combine(Environment.GetFolderPath(f), "Ixnotor_Deutschland_GmbH", "AufgabenTool")).ToArray();
                    foreach (var pfad in herstellerOrdner)
                        Directory.CreateDirectory(pfad);
                    treiber.Meldung();
                    Rufe(dialog, "Btn_LayoutReset_Click");
                    Assert.Equal(Sprache("Persönliche_Einstellungen_Form_lang", "MsgBoxNeustart"), treiber.Meldungen.Single());
                    Assert.True(dialog.ProgrammNeustart);
                    // GetDirectoryName checks the vendor folder itself, so the reset must remove
                    // the whole vendor tree.
                    Assert.All(herstellerOrdner, pfad => Assert.False(Directory.Exists(Path.GetDirectoryName(pfad))));
                }

                // 110 is not offered as a font size and fr-FR is not an offered language.
                ClientEinstellungen["fontSizePercentage"] = 110;
                ClientEinstellungen["LANG_CODE"] = "fr-FR";
                ClientEinstellungen["DauerAnzeigen"] = true;
                // Never shown or changed, the dialog must fall back to 100 % and German and not
                // ask for a restart.
                using (var dialog = new Persoenliche_Einstellungen(hauptfenster))
                {
                    Assert.Equal(100, (int)Feld(Feld<ComboBox>(dialog, "comboBoxEx1").SelectedItem, "Value"));
                    Assert.Same(Feld(dialog, "cbItemDeutsch"), Feld<ComboBox>(dialog, "cbSprache").SelectedItem);
                    Assert.False(dialog.ProgrammNeustart);
                }
            });
        }
    }
}
