/*
 * Runs the carousel against a private server started with KARUSSELL_ZEIT set to 1, so it
 * distributes group tasks in real time. The first test follows offers to group members through
 * logged-in second clients: skipping a locked task, declining, accepting, forced assignment after
 * repeated denials, and expiry. The second test lets the main window answer an offer.
 * MitgliedInNeuerGruppe supplies a member and its group, and Karussellaufgabe builds the offered
 * task. Warte and Nummer poll the server and read task numbers from event texts.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using AufgabenPlanung;
using AufgabenTests.Client;
using Xunit;

namespace AufgabenTests.Server
{
    /// <summary>
    /// Das Karussell auf einem eigenen Server mit KARUSSELL_ZEIT = 1 Minute: jede Minute wird eine Aufgabe verteilt.
    /// </summary>
    public class KarussellTests
    {
        /// <summary>
        /// This is 75 seconds in milliseconds: one carousel minute plus 15 seconds of slack. It
        /// serves as the wait for each offer.
        /// </summary>
        const int Minute = 75000;

        [Fact]
        public void Karussell_AnfrageAnnehmenAblehnenAblaufenUndZwangszuweisung()
        {
            // The test uses a fixture of its own, outside the shared "Server" collection, so the
            // carousel setting does not reach other tests.
            using (var server = new ServerFixture(("KARUSSELL_ZEIT", 1)))
            {
                var api = new AufgabenApi("127.0.0.1", server.Port);
                Assert.True(api.Login("admin", "admin"));
                var (m1, g1) = MitgliedInNeuerGruppe(api, "eins");
                var (m2, g2) = MitgliedInNeuerGruppe(api, "zwei");

                // Eine zur Bearbeitung geöffnete Aufgabe (gesperrt, bevor ihr Mitglied angemeldet ist) lässt das Karussell aus;
                // nach der Freigabe bietet es sie an.
                api.CreateAufgabe(Karussellaufgabe("Ablaufen", g1, 0));
                var a = Convert.ToInt64(api.GetAufgaben(g1.GRUPPEN_ID, SubNodeType.KeinSubNode).Rows[0]["A_NR"]);
                // admin locks the task before its member logs in.
                Assert.True(api.GetAufgabe(a, BearbeitenAktion.Bearbeiten).DarfBearbeiten);
                var k1 = ZweiterClient.Starte(server.Port, m1.USERNAME, "pw");
                var k2 = ZweiterClient.Starte(server.Port, m2.USERNAME, "pw");
                Thread.Sleep(Minute);
                // No offer for the task may have arrived during the full minute in which it was
                // locked.
                Assert.Null(k1.WarteAuf("KarussellAnfrage:", 0));
                api.AufgabeFreigeben(a);

                // Eine unbeantwortete Anfrage läuft nach 5 Minuten ab; der Client lehnt sie dann ab.
                Assert.Equal(a, Nummer(k1.WarteAuf("KarussellAnfrage:", Minute)));
                // Expiry is measured from this offer.
                var abgelaufenAb = DateTime.Now.AddMinutes(5);

                // Ablehnen zählt DENYCOUNT hoch, die Aufgabe wird wieder angeboten; Annehmen weist sie zu.
                api.CreateAufgabe(Karussellaufgabe("Annehmen", g2, 0));
                var b = Nummer(k2.WarteAuf("KarussellAnfrage:", Minute));
                // Clears the recorded events so the next wait sees the repeated offer, not the
                // first one.
                k2.VergissEreignisse();
                k2.Rufe("AnswerKarussellAufgabenRequest", b, false);
                // One denial raises DENYCOUNT to 1, and the task is offered again.
                Assert.True(Warte(() => api.GetAufgabe(b).DENYCOUNT == 1));
                Assert.Equal(b, Nummer(k2.WarteAuf("KarussellAnfrage:", Minute)));
                k2.Rufe("AnswerKarussellAufgabenRequest", b, true);
                Assert.True(Warte(() => api.GetAufgabe(b).BEARBEITET_USERID == m2.USER_ID));

                // Über dem Ablehnungslimit (5) wird die Aufgabe zugewiesen und das Mitglied benachrichtigt.
                api.CreateAufgabe(Karussellaufgabe("Zwang", g2, 5));
                // With DENYCOUNT preset to 5, no offer comes. The member gets an acceptance notice
                // instead, and the task is processed by m2.
                var f = Nummer(k2.WarteAuf("ServerNachricht:KarussellaufgabeAngenommen:", Minute));
                Assert.Equal("Zwang", api.GetAufgabe(f).TITEL);
                Assert.Equal(m2.USER_ID, api.GetAufgabe(f).BEARBEITET_USERID);

                // Zwei offene Anfragen an ein Mitglied: Ablehnen gibt nur die abgelehnte frei, das Karussell bietet sie
                // wieder an, die erste bleibt angefragt und läuft unten ab.
                k1.VergissEreignisse();
                api.CreateAufgabe(Karussellaufgabe("Zweite", g1, 0));
                var c = Nummer(k1.WarteAuf("KarussellAnfrage:", Minute));
                k1.VergissEreignisse();
                k1.Rufe("AnswerKarussellAufgabenRequest", c, false);
                // The wait targets c by its number, so the still-open request for a does not
                // satisfy it. Two minutes allow for the next carousel pass.
                Assert.NotNull(k1.WarteAuf("KarussellAnfrage:" + c, 2 * Minute));

                // The time left until five minutes after a was offered, plus one Minute of slack.
                // For example, with three minutes elapsed this gives 120000 + 75000 = 195000 ms.
                var rest = (int)(abgelaufenAb - DateTime.Now).TotalMilliseconds + Minute;
                Assert.Equal(a, Nummer(k1.WarteAuf("KarussellAnfrageExpired:", rest)));
                // The expired request counts as one denial and leaves the task without a
                // processor.
                Assert.True(Warte(() => api.GetAufgabe(a).DENYCOUNT == 1));
                Assert.Equal(0, api.GetAufgabe(a).BEARBEITET_USERID);
                // The two clients were not created in using blocks, so they are disposed here.
                k1.Dispose();
                k2.Dispose();
                api.Disconnect();
            }
        }

        /// <summary>
        /// Das Hauptfenster fragt das angemeldete Mitglied nach dem Angebot (mit dem Titel) und sendet sein "Ja".
        /// </summary>
        [Fact]
        public void Karussell_HauptfensterFragtUndNimmtAn()
        {
            using (var server = new ServerFixture(("KARUSSELL_ZEIT", 1)))
            {
                var admin = new AufgabenApi("127.0.0.1", server.Port);
                Assert.True(admin.Login("admin", "admin"));
                // admin only sets up the member and the group. The member then logs in on its own
                // connection, which the main window uses.
                var (m, g) = MitgliedInNeuerGruppe(admin, "fenster");
                admin.Disconnect();
                var api = new AufgabenApi("127.0.0.1", server.Port);
                Assert.True(api.Login(m.USERNAME, "pw"));
                FormTreiber.SetzeApi(api);
                api.CreateAufgabe(Karussellaufgabe("Fenster", g, 0));
                var a = Convert.ToInt64(api.GetAufgaben(g.GRUPPEN_ID, SubNodeType.KeinSubNode).Rows[0]["A_NR"]);
                // The value returned here is written back by the second call after the window has
                // closed.
                var tipp = FormTreiber.Einstellung("ShowTipOfTheDay", false);
                FormTreiber.AufUi(() =>
                {
                    // Answers the next message box with Yes and records its text.
                    using (var treiber = new DialogTreiber().Meldung(DialogResult.Yes))
                    {
                        var form = new Aufgabenplanung_Form();
                        form.Show();
                        Assert.True(FormTreiber.Pumpe(() => treiber.Fertig, 75), "keine Anfrage");
                        Assert.Equal("Möchten Sie die Karussellaufgabe \"Fenster\" übernehmen?", treiber.Meldungen.Single());
                        form.Close();
                    }
                });
                FormTreiber.Einstellung("ShowTipOfTheDay", tipp);
                // The Yes answer makes the member the task's processor.
                Assert.True(Warte(() => api.GetAufgabe(a).BEARBEITET_USERID == m.USER_ID));
                api.Disconnect();
            }
        }

        static (Mitarbeiter, Arbeitsgruppe) MitgliedInNeuerGruppe(AufgabenApi api, string name)
        {
            // The password "pw" is the one the tests use when logging the member in.
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = "karussell" + name, PASSWORD = "pw", IsActive = true });
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = "Karussell " + name, GRUPPENCHEF_ID = 1 });
            // Waits until both the new user and the new group appear in the lists.
            Assert.True(Warte(() => api.MitarbeiterlisteAlle.Any(m => m.USERNAME == "karussell" + name) && api.Arbeitsgruppen.Any(g => g.GRUPPEN_NAME == "Karussell " + name)));
            var mitarbeiter = api.MitarbeiterlisteAlle.First(m => m.USERNAME == "karussell" + name);
            var gruppe = api.Arbeitsgruppen.First(g => g.GRUPPEN_NAME == "Karussell " + name);
            mitarbeiter.GruppenMitgliedschaften.Add(gruppe.GRUPPEN_ID);
            // The membership is added to the local copy and then sent. The wait below checks that
            // the server's list reflects it.
            api.MitarbeiterGruppenZuweisen(mitarbeiter);
            Assert.True(Warte(() => api.MitarbeiterlisteAlle.First(m => m.USER_ID == mitarbeiter.USER_ID).GruppenMitgliedschaften.Contains(gruppe.GRUPPEN_ID)));
            return (mitarbeiter, gruppe);
        }

        /// <summary>
        /// Builds a group task that has already started and is due in 30 days, flagged for the
        /// carousel, with DENYCOUNT preset by the caller.
        /// </summary>
        static Aufgabe Karussellaufgabe(string titel, Arbeitsgruppe gruppe, int denyCount) => new Aufgabe
        {
            TITEL = titel,
            ANLAGE_USERID = 1,
            AUFGABE_AN_G_ODER_U = "G",
            AUFGABE_AN_ID = gruppe.GRUPPEN_ID,
            AUFGABE_START = DateTime.Now.AddHours(-1),
            AUFGABE_FAELLIG = DateTime.Now.AddDays(30),
            KARUSSEL_AUFGABE = true,
            DENYCOUNT = denyCount,
        };

        /// <summary>
        /// Reads the number after the last colon, so "KarussellAnfrage:42" gives 42.
        /// </summary>
        static long Nummer(string ereignis) => long.Parse(ereignis.Split(':').Last());

        static bool Warte(Func<bool> bedingung)
        {
            // Makes up to 100 checks 100 ms apart, about 10 seconds in all. The condition is
            // evaluated once more at the end, so the result reflects the last state.
            for (var i = 0; i < 100 && !bedingung(); i++)
                Thread.Sleep(100);
            return bedingung();
        }
    }
}
