/*
 * Runs UI tests for adding employees and changing passwords against the shared server, using the
 * real forms. Each test logs in through Anmelden, which also hands the connection to the
 * Oberflaeche helpers with SetzeApi. It then drives a form inside Bediene, whose optional second
 * callback handles the window that the form or action shows, and whose result lists the messages
 * that came up. Settings changed with SetzeEinstellung, the slapd service and the connections are
 * reset in finally blocks, so later tests in the same collection see the original state. Whether
 * an account really works is checked with KannAnmelden against the fixture's port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenPlanung.Verwaltung;
using Xunit;
using static AufgabenTests.Client.Oberflaeche;

namespace AufgabenTests.Client
{
    /// <summary>
    /// Tests in the Server collection share one ServerFixture instance and do not run in parallel
    /// with each other.
    /// </summary>
    [Collection("Server")]
    public class MitarbeiterTests
    {
        readonly ServerFixture server;

        public MitarbeiterTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Connects to the fixture's server on loopback and fails the test at once if the login is
        /// refused. It registers the connection with SetzeApi, so it has to be called before any
        /// form is driven.
        /// </summary>
        AufgabenApi Anmelden(string benutzer, string passwort)
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login(benutzer, passwort));
            SetzeApi(api);
            return api;
        }

        /// <summary>Der Verzeichnisdienst der Domäne: slapd auf 127.0.0.1 (tests/ldap/slapd.sh start|stop).</summary>
        static void Slapd(string befehl)
        {
            // Runs the script through bash with the command as its only argument. The 120000 ms
            // wait keeps a hanging start from blocking the run, and any non-zero exit code fails
            // the test.
            using (var p = Process.Start(new ProcessStartInfo("bash", $"{Path.Combine(ServerFixture.RepoPfad, "tests", "ldap", "slapd.sh")} {befehl}") { UseShellExecute = false }))
            {
                Assert.True(p.WaitForExit(120000), "slapd.sh " + befehl);
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void MitarbeiterHinzufuegen_AusDomaene_NeuerMitarbeiterMeldetSichAn()
        {
            // The directory must be running before the form queries it; it is stopped again in
            // finally.
            Slapd("start");
            var api = Anmelden("admin", "admin");
            try
            {
                // Points the domain setting at the local slapd; finally writes an empty value
                // back.
                SetzeEinstellung("Domäne", "127.0.0.1");
                Mitarbeiter_Hinzufügen_Form form = null;
                string[] liste = null;
                // The picker opened by the domain button is answered in the second callback, which
                // records the listed account names in order and selects one entry; the password
                // and Add are handled in the first callback.
                var meldungen = Bediene(() =>
                {
                    form = new Mitarbeiter_Hinzufügen_Form();
                    Klick(form, "btnAddFromDomäne_Click");
                    Feld<TextBox>(form, "tbPasswort").Text = "erika1";
                    Klick(form, "btnAdd_Click");
                }, dialog =>
                {
                    var benutzer = Feld<ListView>(dialog, "lvUsers").Items.Cast<ListViewItem>().ToList();
                    liste = benutzer.Select(i => i.Text).ToArray();
                    benutzer.First(i => i.Text == "emuster").Selected = true;
                    Klick(dialog, "Auswählen");
                });
                // The successful path must show no message, the picker must list exactly these two
                // accounts in this order, and the chosen entry's mail address must end up in the
                // form.
                Assert.Empty(meldungen);
                Assert.Equal(new[] { "emuster", "hbeispiel" }, liste);
                Assert.Equal("erika.muster@domaene.test", form.Email);

                // wie das Hauptfenster (Verwaltung > Mitarbeiter hinzufügen) das Ergebnis weitergibt
                api.CreateMitarbeiter(new Mitarbeiter { USERNAME = form.Username, EMAIL = form.Email, PASSWORD = form.Password, IsAdmin = form.Admin });
                // The employee list is filled through the server, so the test waits for the entry
                // instead of reading it once.
                Warte(() => api.Mitarbeiterliste["emuster"] != null, "neuer Mitarbeiter in der Liste");
                Assert.Equal("erika.muster@domaene.test", api.Mitarbeiterliste["emuster"].EMAIL);
                // The password typed into the form, not one from the directory, is the one the
                // server must accept for the new account.
                Assert.True(KannAnmelden(server.Port, "emuster", "erika1"));
            }
            finally
            {
                SetzeEinstellung("Domäne", "");
                api.Disconnect();
                Slapd("stop");
            }
        }

        [Fact]
        public void MitarbeiterHinzufuegen_LeereFelderUndFehlendeDomaene_MitMeldungAbgelehnt()
        {
            var api = Anmelden("admin", "admin");
            try
            {
                // Nothing answers on loopback port 1, so the directory lookup fails and produces
                // the first expected message.
                SetzeEinstellung("Domäne", "127.0.0.1:1");
                Mitarbeiter_Hinzufügen_Form form = null;
                var meldungen = Bediene(() =>
                {
                    form = new Mitarbeiter_Hinzufügen_Form();
                    // The admin box is enabled here because the test is logged in as admin.
                    Assert.True(Feld<CheckBox>(form, "cbAdmin").Enabled);
                    Klick(form, "btnAddFromDomäne_Click");
                    // Each round sets DialogResult to OK, presses Add and expects None, which
                    // means the form refused to close. Only then is that round's field filled in,
                    // so the three rounds report a missing user name, then a missing e-mail, then
                    // a missing password.
                    foreach (var (feld, wert) in new[] { ("tbUsername", "x"), ("tbEmail", "x@test"), ("tbPasswort", "x") })
                    {
                        form.DialogResult = DialogResult.OK;
                        Klick(form, "btnAdd_Click");
                        Assert.Equal(DialogResult.None, form.DialogResult);
                        Feld<TextBox>(form, feld).Text = wert;
                    }
                });
                // The order matters: the directory failure comes first, followed by one message
                // per round.
                Assert.Equal(new[] { "Fehler beim Zugriff auf Active Directory", "Nutzername erforderlich", "E-Mail Adresse erforderlich", "Passwort erforderlich erforderlich" }, meldungen);
                // Add never succeeded, so Username stays empty even though its text box now holds
                // a value.
                Assert.Equal("", form.Username);
            }
            finally
            {
                SetzeEinstellung("Domäne", "");
                api.Disconnect();
            }
        }

        /// <summary>
        /// Legt als admin einen Mitarbeiter mit dem Passwort "alt" an und meldet ihn an.
        /// </summary>
        AufgabenApi NeuerMitarbeiterMitPasswortAlt(out string name)
        {
            // A random eight-character hex suffix keeps the name unique on the shared server, for
            // example pw followed by the first 8 characters of a Guid.
            var neu = "pw" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var admin = Anmelden("admin", "admin");
            admin.CreateMitarbeiter(new Mitarbeiter { USERNAME = neu, PASSWORD = "alt", EMAIL = neu + "@test" });
            Warte(() => admin.Mitarbeiterliste[neu] != null, "neuer Mitarbeiter in der Liste");
            // The admin connection is closed first; the later Anmelden then registers the new
            // employee's connection for the forms.
            admin.Disconnect();
            name = neu;
            return Anmelden(neu, "alt");
        }

        [Fact]
        public void PasswortAendern_NeuesMeldetSichAn_AltesNichtMehr()
        {
            var api = NeuerMitarbeiterMitPasswortAlt(out var name);
            try
            {
                Bediene(() =>
                {
                    var form = new Passwort_Ändern_Form();
                    Feld<TextBox>(form, "tb_altes").Text = "alt";
                    // Leaving the old-password box runs its check; the save button is expected to
                    // be enabled only once all three fields are filled.
                    Klick(form, "textBox1_Leave");
                    Feld<TextBox>(form, "tb_neues").Text = "neu";
                    Feld<TextBox>(form, "tb_wiederholung").Text = "neu";
                    Assert.True(Feld<Control>(form, "btnSpeichern").Enabled);
                    Klick(form, "btnSpeichern_Click");
                });
                // The change may reach the server after the form returns, so the login with the
                // new password is polled, and the old password must then fail.
                Warte(() => KannAnmelden(server.Port, name, "neu"), "neues Passwort meldet an");
                Assert.False(KannAnmelden(server.Port, name, "alt"));
            }
            finally
            {
                api.Disconnect();
            }
        }

        [Fact]
        public void PasswortAendern_FalschesAltesOderUngleicheWiederholung_WirdNichtGespeichert()
        {
            var api = NeuerMitarbeiterMitPasswortAlt(out var name);
            try
            {
                // ShowDialog keeps the form on screen, so Visible reflects its real state. The
                // callback has to close the form itself, because ShowDialog does not return until
                // then.
                Bediene(() => new Passwort_Ändern_Form().ShowDialog(), form =>
                {
                    var fehlerAlt = Feld<Control>(form, "lbl_fehler_alt");
                    var fehlerNeu = Feld<Control>(form, "lbl_fehlerNeu");
                    var speichern = Feld<Control>(form, "btnSpeichern");
                    // At first no error label is visible and saving is disabled.
                    Assert.False(fehlerAlt.Visible || fehlerNeu.Visible || speichern.Enabled);

                    Feld<TextBox>(form, "tb_altes").Text = "falsch";
                    Klick(form, "textBox1_Leave");
                    Feld<TextBox>(form, "tb_neues").Text = "neu";
                    Feld<TextBox>(form, "tb_wiederholung").Text = "neu";
                    Assert.True(fehlerAlt.Visible);
                    Assert.False(speichern.Enabled);
                    // Pressing save with a wrong old password must store nothing; the final login
                    // with the old password proves this.
                    Klick(form, "btnSpeichern_Click");

                    Feld<TextBox>(form, "tb_altes").Text = "alt";
                    Klick(form, "textBox1_Leave");
                    Assert.True(speichern.Enabled);
                    // A mismatching repetition is checked when its box is left. It clears the
                    // old-password error, shows the new-password error and disables saving again.
                    Feld<TextBox>(form, "tb_wiederholung").Text = "anders";
                    Klick(form, "tb_wiederholung_Leave");
                    Assert.False(fehlerAlt.Visible);
                    Assert.True(fehlerNeu.Visible);
                    Assert.False(speichern.Enabled);
                    Klick(form, "btnSpeichern_Click");
                    // A refused save leaves the form open.
                    Assert.True(form.Visible);
                    form.Close();
                });
                Assert.True(KannAnmelden(server.Port, name, "alt"));
            }
            finally
            {
                api.Disconnect();
            }
        }
    }
}
