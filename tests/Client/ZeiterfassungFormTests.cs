/*
 * Tests the time-entry window against the shared server. Showing it starts an entry for its task,
 * and the note is saved by button, F2, Ctrl+S and on deactivation. Choosing absent ends the entry
 * and disposes the window. A stop message from the server closes the window only when it names the
 * window's own task. All form work runs on the UI thread through AufUi, and Pumpe processes
 * messages while waiting for effects that arrive over the connection.
 */
using System;
using System.Windows.Forms;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using AufgabenPlanung.Zeiterfassung;
using Xunit;
using static AufgabenTests.Client.FormTreiber;

namespace AufgabenTests.Client
{
    [Collection("Server")]
    public class ZeiterfassungFormTests
    {
        readonly ServerFixture server;

        public ZeiterfassungFormTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Anwesend_Startet_Notiz_Wird_Gespeichert_Abwesend_Und_Server_Beenden()
        {
            var api = Anmelden(server.Port);
            var aufgabe = NeueAufgabe(api, "Zeiterfassung " + Guid.NewGuid().ToString("N"), "U", api.DieserMitarbeiter.USER_ID);
            AufUi(() =>
            {
                // Showing the form is what starts the entry; right after Show, the server must
                // report it as active for this task.
                var form = new Zeiterfassung_Form(aufgabe);
                form.Show();
                var laufend = api.GetAktiveZeiterfassung();
                Assert.Equal(aufgabe.A_NR, laufend.A_NR);

                var notiz = Feld<TextBox>(form, "tbNotiz");
                notiz.Text = "Knopf";
                Klick(form, "btnNotizSpeichern_Click");
                Assert.Equal("Knopf", api.GetZeiterfassung(laufend.Z_IDX).NOTIZ);
                notiz.Text = "F2";
                // Each route must store the current text right away, so after every step the note
                // is read back from the server.
                Klick(form, "Zeiterfassung_Form_KeyDown", new KeyEventArgs(Keys.F2));
                Assert.Equal("F2", api.GetZeiterfassung(laufend.Z_IDX).NOTIZ);
                notiz.Text = "Strg+S";
                Klick(form, "Zeiterfassung_Form_KeyDown", new KeyEventArgs(Keys.Control | Keys.S));
                Assert.Equal("Strg+S", api.GetZeiterfassung(laufend.Z_IDX).NOTIZ);
                notiz.Text = "verlassen";
                Klick(form, "Zeiterfassung_Form_Deactivate");
                Assert.Equal("verlassen", api.GetZeiterfassung(laufend.Z_IDX).NOTIZ);

                // Setting absent both stops the entry on the server and disposes the form.
                Feld<RadioButton>(form, "rbAbwesend").Checked = true;
                Assert.True(form.IsDisposed);
                Assert.Null(api.GetAktiveZeiterfassung());
                Assert.False(api.GetZeiterfassung(laufend.Z_IDX).ZEITERFASSUNG_IST_AKTIV);

                // Der Server meldet das Ende der Zeiterfassung dieser Aufgabe: das Fenster beendet sie und schließt sich.
                form = new Zeiterfassung_Form(aufgabe);
                form.Show();
                Assert.NotNull(api.GetAktiveZeiterfassung());
                // The stop message is sent through the client's own connection with
                // ClientProtokoll, and its effect is awaited with Pumpe.
                new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(aufgabe, AufgabeAktion.AufgabeZeiterfassungStopByServer))
                    .Send(api.ServerConnection.Connection);
                Assert.True(Pumpe(() => form.IsDisposed), "Fenster nach dem Stopp durch den Server geschlossen");
                Assert.Null(api.GetAktiveZeiterfassung());
            });
            api.Disconnect();
        }

        [Fact]
        public void Stopp_Einer_Anderen_Aufgabe_Bleibt_Ohne_Folge_Logout_Dialog_Findet_Erledigte_Aufgabe()
        {
            var api = Anmelden(server.Port);
            var aufgabe = NeueAufgabe(api, "Bleibt " + Guid.NewGuid().ToString("N"), "U", api.DieserMitarbeiter.USER_ID);
            var andere = NeueAufgabe(api, "Andere " + Guid.NewGuid().ToString("N"), "U", api.DieserMitarbeiter.USER_ID);
            AufUi(() =>
            {
                var form = new Zeiterfassung_Form(aufgabe);
                form.Show();
                // A stop for a different task must leave the running entry and the window alone,
                // so Pumpe is expected to give up after its short limit.
                new ClientProtokoll<AufgabenNachricht>(new AufgabenNachricht(andere, AufgabeAktion.AufgabeZeiterfassungStopByServer))
                    .Send(api.ServerConnection.Connection);
                Assert.Equal(aufgabe.A_NR, api.GetAktiveZeiterfassung().A_NR);
                Assert.False(Pumpe(() => form.IsDisposed, 2));

                // Die Aufgabe wird erledigt, während ihre Zeit läuft: der Dialog nach fehlerhaftem Logout nennt sie trotzdem.
                var laufend = api.GetAktiveZeiterfassung();
                // Setting 100 percent marks the task as done while its time still runs; the logout
                // dialog must still find it and show its title.
                aufgabe.ERLEDIGT_PROZENT = 100;
                Assert.True(api.UpdateAufgabe(aufgabe));
                var dialog = new Zeiterfassung_Fehlerhafter_Logout_Form(laufend);
                Assert.Equal(aufgabe.TITEL, Feld<Control>(dialog, "lblAufgabeTitel").Text);
                // Ends the entry so no time keeps running after the test.
                Feld<RadioButton>(form, "rbAbwesend").Checked = true;
                Assert.Null(api.GetAktiveZeiterfassung());
            });
            api.Disconnect();
        }
    }
}
