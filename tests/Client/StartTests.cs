/*
 * Tests client start-up behaviour. A time entry left running from an earlier session can either be
 * continued or closed with a chosen end time, and the tip of the day appears on start. A newer
 * client build in the server's Client folder must be downloaded and installed. The first test runs
 * its forms on the UI thread through AufUi, waits with Pumpe, and relies on static state on
 * Program, which finally resets together with the ShowTipOfTheDay setting and the tip files. The
 * second test patches the built executable, starts an installed copy under mono and watches the
 * server output for the restarted client's domain login.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AufgabenPlanung;
using AufgabenPlanung.Zeiterfassung;
using Xunit;
using static AufgabenTests.Client.FormTreiber;

namespace AufgabenTests.Client
{
    [Collection("Server")]
    public class StartTests
    {
        readonly ServerFixture server;

        public StartTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Der Tipp des Tages liest den Zähler und die Tipps aus dem Benutzerordner, wenn sie neben dem Programm
        /// (hier dem Testhost) fehlen: so liegen sie nach dem ersten Start des Clients dort. Der Zähler kommt jedes Mal
        /// neu dorthin (Tipp 0, beim Start zeigen), da der Tipp des Tages ihn beim Schließen schreibt.
        /// </summary>
        static void TippDateienImBenutzerordner()
        {
            // Copies the counter and the tip list from the test host's folder into the user's
            // application-data folder. Existing copies are overwritten, so every run starts from
            // the same counter.
            var ordner = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnotor_Deutschland_GmbH", "AufgabenTool");
            Directory.CreateDirectory(ordner);
            foreach (var datei in new[] { "tipcount.bin", Path.Combine("Resources", "tips-de.txt") })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, datei), Path.Combine(ordner, Path.GetFileName(datei)), true);
        }

        [Fact]
        public void Liegengebliebene_Zeiterfassung_Weiterlaufen_Oder_Nachtragen_Und_Tipp_Des_Tages()
        {
            // The task is assigned to the logged-in employee, so the time entry started on it
            // belongs to this user.
            var api = Anmelden(server.Port);
            var aufgabe = NeueAufgabe(api, "Start " + Guid.NewGuid().ToString("N"), "U", api.DieserMitarbeiter.USER_ID);
            api.ZeiterfassungStarten(aufgabe.A_NR);
            // The entry read right after starting it stands for the one left running, and both
            // dialogs are given it.
            var liegengeblieben = api.GetAktiveZeiterfassung();
            TippDateienImBenutzerordner();
            // Turns tips on for this start and keeps the returned value so finally can write it
            // back.
            var tippAnzeigen = Einstellung("ShowTipOfTheDay", true);
            try
            {
                AufUi(() =>
                {
                    // Fixes the culture so the forms run under de-DE whatever the host is set to.
                    Application.CurrentCulture = new CultureInfo("de-DE");
                    // These Program fields are static: they steer what the main window does when
                    // it is shown, and they must be reset afterwards.
                    Program.aktiveZeiterfassung = liegengeblieben;
                    var dialog = new Zeiterfassung_Fehlerhafter_Logout_Form(liegengeblieben);
                    Feld<TextBox>(dialog, "tbNotiz").Text = "läuft weiter";
                    Klick(dialog, "btnWeiterlaufen_Click");
                    Assert.True(Program.zeiterfassungLäuftWeiter);

                    // Beim Start zeigt das Hauptfenster den Tipp (weiter, beim Start nicht mehr zeigen) und dann die Zeiterfassung.
                    string[] tipps = null;
                    // This WinForms timer ticks every 100 ms on the UI thread while Pumpe runs
                    // messages. Once the tip window is visible, it stops itself, records the tip
                    // before and after Next, unticks the startup box and closes the window, so the
                    // main window can go on to the time-entry form.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var tipp = Offen<Tip_Of_The_Day_Form>();
                        if (tipp == null || !tipp.Visible)
                            return;
                        timer.Stop();
                        var text = Feld<Label>(tipp, "lblTip").Text;
                        Klick(tipp, "BtnNextTip_Click");
                        tipps = new[] { text, Feld<Label>(tipp, "lblTip").Text };
                        Feld<CheckBox>(tipp, "chkShowTipsOnStartup").Checked = false;
                        tipp.Close();
                    };
                    timer.Start();
                    var hauptfenster = new Aufgabenplanung_Form();
                    hauptfenster.Show();
                    // Pumpe reports whether the condition came true within its limit; by then the
                    // timer must already have handled the tip.
                    Assert.True(Pumpe(() => Offen<Zeiterfassung_Form>() != null), "Zeiterfassung läuft im Hauptfenster weiter");
                    Assert.NotNull(tipps);
                    // Next must move on to a different tip, and unticking the box must have saved
                    // ShowTipOfTheDay as false.
                    Assert.NotEqual(tipps[0], tipps[1]);
                    Assert.False((bool)Einstellung("ShowTipOfTheDay"));
                    // A new tip window reads the counter written on close: its box stays unticked,
                    // and it shows neither of the two tips already seen.
                    var wieder = new Tip_Of_The_Day_Form();
                    Assert.False(Feld<CheckBox>(wieder, "chkShowTipsOnStartup").Checked);
                    Assert.DoesNotContain(Feld<Label>(wieder, "lblTip").Text, tipps);

                    var fortgesetzt = api.GetZeiterfassung(liegengeblieben.Z_IDX);
                    Assert.True(fortgesetzt.ZEITERFASSUNG_IST_AKTIV);
                    Assert.Equal("läuft weiter", fortgesetzt.NOTIZ);
                    // Choosing absent in the running time form ends the entry on the server.
                    Feld<RadioButton>(Offen<Zeiterfassung_Form>(), "rbAbwesend").Checked = true;
                    Assert.Null(api.GetAktiveZeiterfassung());
                    hauptfenster.Close();
                });

                // A second entry covers the other dialog path: it is booked with an end 90 minutes
                // after its start.
                api.ZeiterfassungStarten(aufgabe.A_NR);
                var nachtragen = api.GetAktiveZeiterfassung();
                var ende = nachtragen.ANFANGSZEIT.AddMinutes(90);
                AufUi(() =>
                {
                    var dialog = new Zeiterfassung_Fehlerhafter_Logout_Form(nachtragen);
                    Feld<DateTimePicker>(dialog, "dtpEndzeit").Value = ende;
                    Klick(dialog, "btnNachtragen_Click");
                });
                var gebucht = api.GetZeiterfassung(nachtragen.Z_IDX);
                Assert.False(gebucht.ZEITERFASSUNG_IST_AKTIV);
                // The stored end is accepted if it lies within one second of the value set in the
                // picker.
                Assert.InRange((gebucht.ENDZEIT - ende).TotalSeconds, -1, 1);
            }
            finally
            {
                Program.zeiterfassungLäuftWeiter = false;
                Program.aktiveZeiterfassung = null;
                Einstellung("ShowTipOfTheDay", tippAnzeigen);
                // Copied again because closing the tip window wrote a new counter into the user
                // folder.
                TippDateienImBenutzerordner();
                api.Disconnect();
            }
        }

        /// <summary>
        /// Der echte Client startet gegen den Testserver, dessen Ordner Client eine neuere AufgabenPlanung.exe hält
        /// (die Version im Versions-Eintrag hochgezählt): er lädt sie, AufgabenUpdate.exe legt sie über den Client und
        /// startet ihn ohne Argumente neu; der neue Client meldet sich beim selben Server mit DomainLogin an.
        /// </summary>
        [Fact]
        public void Neuere_Version_Im_Client_Ordner_Des_Servers_Wird_Geladen_Und_Installiert()
        {
            // The server's build output holds the client it offers. That client is copied into a
            // fresh folder under the fixture folder, so the update replaces this copy and not the
            // build itself.
            var clientOrdner = Path.Combine(ServerFixture.RepoPfad, "004_AufgabenServer", "bin", "Debug", "net48", "Client");
            var installiert = Path.Combine(server.Ordner, "client-" + Guid.NewGuid().ToString("N"));
            foreach (var datei in Directory.GetFiles(clientOrdner, "*", SearchOption.AllDirectories))
            {
                var ziel = installiert + datei.Substring(clientOrdner.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(ziel));
                File.Copy(datei, ziel);
            }
            var exe = Path.Combine(clientOrdner, "AufgabenPlanung.exe");
            var original = File.ReadAllBytes(exe);
            var version = new Version(FileVersionInfo.GetVersionInfo(exe).ProductVersion);
            var neuer = new Version(version.Major, version.Minor, version.Build, version.Revision + 1).ToString();
            Assert.Equal(version.ToString().Length, neuer.Length);
            // Every occurrence of the version text, in UTF-16 and in UTF-8, is replaced in place
            // in a copy of the bytes. The first-byte test only avoids building a slice at most
            // positions.
            var neu = (byte[])original.Clone();
            // Auch die Version der Assembly (UTF-8, Application.ProductVersion): sonst lädt der neu gestartete Client wieder.
            foreach (var kodierung in new[] { Encoding.Unicode, Encoding.UTF8 })
            {
                var von = kodierung.GetBytes(version.ToString());
                for (int i = 0; i <= neu.Length - von.Length; i++)
                    if (neu[i] == von[0] && neu.Skip(i).Take(von.Length).SequenceEqual(von))
                        kodierung.GetBytes(neuer).CopyTo(neu, i);
            }
            // Counts domain login requests in the server output. Comparing this with the count
            // taken before the start separates the restarted client's login from earlier ones.
            int Domänenanmeldungen() => System.Text.RegularExpressions.Regex.Matches(server.Ausgabe, "Neue Domainloginanfrage").Count;
            var vorher = Domänenanmeldungen();
            try
            {
                // The patched build is placed where the server serves its client from; finally
                // writes the original bytes back.
                File.WriteAllBytes(exe, neu);
                // The older installed copy is started with host, port and credentials. It is
                // expected to find the newer version, hand over to the updater and exit with code
                // 0 within a minute.
                var client = Process.Start(new ProcessStartInfo("mono", $"\"{installiert}/AufgabenPlanung.exe\" 127.0.0.1 {server.Port} admin admin") { UseShellExecute = false });
                Assert.True(client.WaitForExit(60000), "Client beendet sich für das Update");
                Assert.Equal(0, client.ExitCode);
                // AufgabenUpdate.exe schreibt die Datei womöglich gerade noch.
                bool Installiert() { try { return File.ReadAllBytes(Path.Combine(installiert, "AufgabenPlanung.exe")).SequenceEqual(neu); } catch (IOException) { return false; } }
                // Installed treats a locked or half-written file as not yet installed, and Pumpe
                // keeps retrying until the bytes equal the patched build.
                Assert.True(Pumpe(Installiert), "neue Version installiert");
                Assert.Equal(neuer, FileVersionInfo.GetVersionInfo(Path.Combine(installiert, "AufgabenPlanung.exe")).ProductVersion);
                // Pumpe is given a longer limit here and waits for one domain login more than
                // there were before the start.
                Assert.True(Pumpe(() => Domänenanmeldungen() > vorher, 30), "neu gestarteter Client meldet sich beim selben Server an");
            }
            finally
            {
                File.WriteAllBytes(exe, original);
                // AufgabenUpdate.exe startet den Client ohne Argumente neu; dieser Prozess wird hier beendet.
                foreach (var pid in Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit)))
                {
                    try
                    {
                        if (File.ReadAllText($"/proc/{pid}/cmdline").Contains(installiert))
                            Process.GetProcessById(int.Parse(pid)).Kill();
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException) { }
                }
            }
        }
    }
}
