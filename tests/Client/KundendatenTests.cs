/*
 * Tests a task's customer data window against the shared test server. Searching an existing
 * customer or creating a new one sets the task's customer number and billing flag. An empty
 * number, a missing name or a cancel leaves the task unchanged. Anmelden logs in as admin and
 * creates a fresh task. Bediene gets the window's actions and a handler for the dialog it opens,
 * and returns the messages shown. The tests store the task with UpdateAufgabe themselves and read
 * it back.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenPlanung.Zeiterfassung;
using Xunit;
using static AufgabenTests.Client.Oberflaeche;

namespace AufgabenTests.Client
{
    [Collection("Server")]
    public class KundendatenTests
    {
        readonly ServerFixture server;

        public KundendatenTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// K plus eight hex digits of a Guid: a nine-character customer number unique to this run.
        /// </summary>
        static string Nummer() => "K" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>Meldet admin an (Program.AufgabenApi) und legt eine Aufgabe an; gibt sie so zurück, wie das Hauptfenster sie holt.</summary>
        AufgabenApi Anmelden(out Aufgabe aufgabe)
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            SetzeApi(api);
            var titel = "Kundendaten " + Guid.NewGuid().ToString("N");
            Assert.True(api.CreateAufgabe(new Aufgabe
            {
                TITEL = titel, ANLAGE_USERID = api.DieserMitarbeiter.USER_ID, AUFGABE_AN_G_ODER_U = "U", AUFGABE_AN_ID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_START = DateTime.Now, AUFGABE_FAELLIG = DateTime.Now.AddDays(2), AUFGABE_DAUER = 1, WICHTIGKEIT = 3,
            }));
            // The unique title picks out the new task; Single fails if it is missing or appears
            // twice.
            var zeile = api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Zukünftige).Rows.Cast<DataRow>().Single(r => (string)r["TITEL"] == titel);
            aufgabe = api.GetAufgabe(Convert.ToInt64(zeile["A_NR"]));
            return api;
        }

        [Fact]
        public void Kundendaten_KundeSuchenOderNeuAnlegen_AufgabeBehaeltNummerUndAbrechnung()
        {
            var api = Anmelden(out var aufgabe);
            try
            {
                var nr = Nummer();
                Assert.True(api.InsertKunde(new Kunde { Kundennummer = nr, Kundenname = "Muster " + nr, Ort = "Ulm" }).Status);
                Bediene(() =>
                {
                    var form = new Aufgabe_Kundendaten_Form(ref aufgabe);
                    var tb = Feld<TextBox>(form, "tbKundennummer");
                    // Different fore and back colours keep the typed number visible.
                    Assert.NotEqual(tb.BackColor.ToArgb(), tb.ForeColor.ToArgb());
                    // Lower-case input must still find the customer; the search writes back the
                    // stored spelling.
                    tb.Text = nr.ToLower();
                    Klick(form, "btnSucheKundennummer_Click");
                    Assert.Equal(nr, tb.Text);
                    Assert.Equal("Muster " + nr, Feld<Control>(form, "lblKundenname").Text);
                    Feld<CheckBox>(form, "chkAufgabeWirdAbgerechnet").Checked = true;
                    Klick(form, "btnSpeichern_Click");
                }, dialog =>
                {
                    // Selects the search result with this number and calls Auswählen.
                    Feld<ListView>(dialog, "lvKunden").Items.Cast<ListViewItem>().Single(i => i.Text == nr).Selected = true;
                    Klick(dialog, "Auswählen");
                });
                api.UpdateAufgabe(aufgabe); // wie das Hauptfenster (Aufgabe > Kundendaten)
                aufgabe = api.GetAufgabe(aufgabe.A_NR);
                Assert.Equal(nr, aufgabe.KUNDENNUMMER);
                Assert.True(aufgabe.AUFGABE_WIRD_ABGERECHNET);

                var neu = Nummer();
                Aufgabe_Kundendaten_Form zweite = null;
                Bediene(() =>
                {
                    zweite = new Aufgabe_Kundendaten_Form(ref aufgabe);
                    // The billing flag saved before is shown again.
                    Assert.True(Feld<CheckBox>(zweite, "chkAufgabeWirdAbgerechnet").Checked);
                    // An unknown number makes saving open the new-customer dialog, with the number
                    // already in its first input.
                    Feld<TextBox>(zweite, "tbKundennummer").Text = neu;
                    Klick(zweite, "btnSpeichern_Click");
                }, dialog =>
                {
                    var eingaben = Feld<TextBox[]>(dialog, "eingaben");
                    Assert.Equal(neu, eingaben[0].Text);
                    eingaben[1].Text = "Neukunde " + neu;
                    Klick(dialog, "btnSpeichern_Click");
                });
                Assert.Equal(DialogResult.OK, zweite.DialogResult);
                api.UpdateAufgabe(aufgabe);
                Assert.Equal("Neukunde " + neu, api.GetKunde(neu).Kundenname);
                aufgabe = api.GetAufgabe(aufgabe.A_NR);
                Assert.Equal(neu, aufgabe.KUNDENNUMMER);
                Assert.True(aufgabe.AUFGABE_WIRD_ABGERECHNET);
            }
            finally
            {
                api.Disconnect();
            }
        }

        [Fact]
        public void Kundendaten_LeereNummerNameOderAbbruch_AufgabeBleibtUnveraendert()
        {
            var api = Anmelden(out var aufgabe);
            try
            {
                var nr = Nummer();
                var meldungen = Bediene(() =>
                {
                    var form = new Aufgabe_Kundendaten_Form(ref aufgabe);
                    var tb = Feld<TextBox>(form, "tbKundennummer");
                    // Saving stays disabled until a number is typed.
                    Assert.False(Feld<Control>(form, "btnSpeichern").Enabled);
                    tb.Text = nr;
                    Assert.True(Feld<Control>(form, "btnSpeichern").Enabled);
                    // Leaving the box with an unknown number shows the bare caption without a
                    // name.
                    Klick(form, "TbKundennummer_Leave");
                    Assert.Equal("Kundenname:", Feld<Control>(form, "lblKundenname").Text);
                    Feld<CheckBox>(form, "chkAufgabeWirdAbgerechnet").Checked = true;
                    Klick(form, "btnSpeichern_Click");
                    // The window stays open because the customer was not created.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                }, dialog =>
                {
                    var eingaben = Feld<TextBox[]>(dialog, "eingaben");
                    // An empty name is replaced by one space and saved; the dialog must refuse
                    // that too.
                    if (eingaben[1].Text.Length == 0)
                    {
                        eingaben[1].Text = " ";
                        Klick(dialog, "btnSpeichern_Click");
                    }
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                    dialog.Close();
                });
                // The single message shows the space counted as a missing name.
                Assert.Equal(new[] { "Kundenname fehlt" }, meldungen);
                // Nothing changed: the billing box ticked above never reached the task.
                Assert.Null(api.GetKunde(nr));
                Assert.Equal("", aufgabe.KUNDENNUMMER);
                Assert.False(aufgabe.AUFGABE_WIRD_ABGERECHNET);
            }
            finally
            {
                api.Disconnect();
            }
        }
    }
}
