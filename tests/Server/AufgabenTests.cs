/*
 * Exercises the server's task API end to end. Each test logs in as admin through the shared
 * "Server" fixture, creates tasks with unique titles, and checks what the server returns through
 * list queries, single lookups and events seen by a second client. Anlegen is the common entry
 * point: it creates a task and then reloads it by title, so every later step works with the number
 * the server assigned. List assertions keep only the rows whose number belongs to the current
 * test, so data left in the shared database by other tests does not change the results.
 */
using System;
using System.Data;
using System.Linq;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class AufgabenTests
    {
        /// <summary>
        /// This is the shared server started once for the collection; only its Port is used here.
        /// </summary>
        readonly ServerFixture server;

        public AufgabenTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Opens a new connection for each test and fails the test at once if the admin login is
        /// refused. Callers disconnect at the end.
        /// </summary>
        AufgabenApi Anmelden()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            return api;
        }

        /// <summary>
        /// Appends the first eight hex digits of a new Guid, so titles stay unique across tests and
        /// runs. Anlegen relies on this because it looks the task up with Single on the title.
        /// </summary>
        static string Titel(string name) => name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Legt eine Aufgabe an und gibt sie so zurück, wie der Server sie liest (mit ihrer A_NR).
        /// </summary>
        static Aufgabe Anlegen(AufgabenApi api, string titel, Action<Aufgabe> setze = null)
        {
            // The defaults make a current open task for the logged-in user: started yesterday, due
            // in three days, and created by and assigned to the same user ID.
            var aufgabe = new Aufgabe
            {
                TITEL = titel,
                BESCHREIBUNG = "Beschreibung " + titel,
                ANLAGE_USERID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_AN_G_ODER_U = "U",
                AUFGABE_AN_ID = api.DieserMitarbeiter.USER_ID,
                AUFGABE_START = DateTime.Now.AddDays(-1),
                AUFGABE_FAELLIG = DateTime.Now.AddDays(3),
                AUFGABE_DAUER = 2,
                WICHTIGKEIT = 3,
            };
            // The callback overrides the defaults before the create call, so tests can change the
            // creator, assignee, start or due date.
            setze?.Invoke(aufgabe);
            Assert.True(api.CreateAufgabe(aufgabe));
            // Searches the list of all tasks including future ones, so a task whose start lies
            // ahead is found too. Single fails if the title is missing or occurs twice.
            var zeile = api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.Zukünftige).Rows.Cast<DataRow>().Single(r => (string)r["TITEL"] == titel);
            return api.GetAufgabe(Convert.ToInt64(zeile["A_NR"]));
        }

        /// <summary>
        /// Convert.ToInt64 accepts whatever numeric type the A_NR column has in the returned table.
        /// </summary>
        static long[] Nummern(DataTable tabelle) => tabelle.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["A_NR"])).ToArray();

        [Fact]
        public void Aufgabe_Anlegen_Bearbeiten_Erledigen_Unerledigt_Loeschen_ZweiterClientSiehtJedeAenderung()
        {
            var api = Anmelden();
            // The second client is a separate login that collects the server's events. Each
            // WarteAuf below checks that a change made through api reached it as an AufgabeUpdated
            // event carrying the number, the action and, for create and edit, the current title.
            using (var zweiter = ZweiterClient.Starte(server.Port, "admin", "admin"))
            {
                var titel = Titel("Bericht");
                var aufgabe = Anlegen(api, titel);
                Assert.Equal(titel, aufgabe.TITEL);
                Assert.Equal("Beschreibung " + titel, aufgabe.BESCHREIBUNG);
                Assert.Equal(api.DieserMitarbeiter.USER_ID, aufgabe.AUFGABE_AN_ID);
                Assert.Equal(2f, aufgabe.AUFGABE_DAUER);
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Anlegen:{titel}"));

                aufgabe.TITEL = titel + " neu";
                aufgabe.ERLEDIGT_PROZENT = 50;
                Assert.True(api.UpdateAufgabe(aufgabe));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Bearbeiten:{titel} neu"));
                var gelesen = api.GetAufgabe(aufgabe.A_NR);
                Assert.Equal(titel + " neu", gelesen.TITEL);
                Assert.Equal(50, gelesen.ERLEDIGT_PROZENT);

                aufgabe.ERLEDIGT_PROZENT = 100;
                Assert.True(api.UpdateAufgabe(aufgabe));
                // From here on the expected event text ends after the action, so the title is not
                // checked.
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Erledigen:"));
                // The one-argument lookup only finds open tasks; a completed task is found only
                // with false as the second argument.
                Assert.False(api.GetAufgabe(aufgabe.A_NR).AUFGABE_EXISTIERT);
                var erledigt = api.GetAufgabe(aufgabe.A_NR, false);
                Assert.True(erledigt.AUFGABE_EXISTIERT);
                Assert.Equal(100, erledigt.ERLEDIGT_PROZENT);
                Assert.Equal(titel + " neu", erledigt.TITEL);

                erledigt.ERLEDIGT_PROZENT = 80;
                // Reopening moves the task back: the completed lookup no longer finds it, and the
                // open lookup returns it with the 80 percent set before the call.
                Assert.True(api.AufgabeAufUnerledigt(erledigt));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Unerledigt:"));
                Assert.False(api.GetAufgabe(aufgabe.A_NR, false).AUFGABE_EXISTIERT);
                Assert.Equal(80, api.GetAufgabe(aufgabe.A_NR).ERLEDIGT_PROZENT);

                Assert.True(api.DeleteAufgabe(aufgabe));
                Assert.NotNull(zweiter.WarteAuf($"AufgabeUpdated:{aufgabe.A_NR}:Löschen:"));
                // After deletion neither lookup finds the task.
                Assert.False(api.GetAufgabe(aufgabe.A_NR).AUFGABE_EXISTIERT);
                Assert.False(api.GetAufgabe(aufgabe.A_NR, false).AUFGABE_EXISTIERT);
            }
            api.Disconnect();
        }

        [Fact]
        public void AufgabenListen_JeKnoten_UnterknotenUndGruppe()
        {
            var api = Anmelden();
            // fremd is a user ID used only as a number. gruppe is drawn at random so the group
            // queries below see few foreign tasks.
            int ich = api.DieserMitarbeiter.USER_ID, fremd = 900001, gruppe = new Random().Next(800000, 900000);
            var n = Titel("Liste");
            // Six tasks cover the cases: A is mine and current, B is mine but starts in two days,
            // C was created by fremd for me, D was created by me for fremd, E goes from fremd to
            // the group, and F goes from me to the group and is then completed.
            var a = Anlegen(api, n + "A");
            var b = Anlegen(api, n + "B", x => x.AUFGABE_START = DateTime.Now.AddDays(2));
            var c = Anlegen(api, n + "C", x => x.ANLAGE_USERID = fremd);
            var d = Anlegen(api, n + "D", x => x.AUFGABE_AN_ID = fremd);
            var e = Anlegen(api, n + "E", x => { x.ANLAGE_USERID = fremd; x.AUFGABE_AN_G_ODER_U = "G"; x.AUFGABE_AN_ID = gruppe; });
            var f = Anlegen(api, n + "F", x => { x.AUFGABE_AN_G_ODER_U = "G"; x.AUFGABE_AN_ID = gruppe; });
            f.ERLEDIGT_PROZENT = 100;
            Assert.True(api.UpdateAufgabe(f));
            // Maps each number to its letter suffix after the common prefix n; for example, the
            // first task's A_NR maps to "A".
            var namen = new[] { a, b, c, d, e, f }.ToDictionary(x => x.A_NR, x => x.TITEL.Substring(n.Length));
            // Turns a result table into a sorted string of this test's task letters only, so "ACD"
            // means exactly A, C and D were returned.
            string Treffer(DataTable t) => string.Concat(Nummern(t).Where(namen.ContainsKey).Select(x => namen[x]).OrderBy(x => x));

            // Ohne eigene Gruppen zeigt "für mich, von mir" alle Gruppenaufgaben; mit Gruppen nur die eigenen.
            var mitE = api.DieserMitarbeiter.GruppenString.Length == 0 ? "E" : "";
            // Each tuple gives the node, then the letters for the current list, the list including
            // future tasks, and the completed list. The future list is always the current one plus
            // B, and F appears wherever tasks created by me are listed.
            var erwartet = new[]
            {
                (NodeType.FürMichVonMir, "ACD" + mitE, "ABCD" + mitE, "F"),
                (NodeType.MeineAufgaben, "AC", "ABC", ""),
                (NodeType.VonMirBeauftragt, "AD", "ABD", "F"),
                (NodeType.AbsolutAlle, "ACDE", "ABCDE", "F"),
            };
            foreach (var (knoten, aktuell, zukuenftig, erledigt) in erwartet)
            {
                // Pairing the node with the expected value makes a failing assertion show which
                // node differs.
                Assert.Equal((knoten, aktuell), (knoten, Treffer(api.GetAufgaben(knoten, SubNodeType.KeinSubNode))));
                Assert.Equal((knoten, zukuenftig), (knoten, Treffer(api.GetAufgaben(knoten, SubNodeType.Zukünftige))));
                Assert.Equal((knoten, erledigt), (knoten, Treffer(api.GetAufgaben(knoten, SubNodeType.Erledigte))));
            }
            Assert.Equal("ACDE", Treffer(api.GetAufgaben(NodeType.AbsolutAlle, SubNodeType.KeinSubNode, true, true)));
            // For the group only E is open; F is listed under the group's completed tasks.
            Assert.Equal("E", Treffer(api.GetAufgaben(gruppe, SubNodeType.KeinSubNode)));
            Assert.Equal("E", Treffer(api.GetAufgaben(gruppe, SubNodeType.Zukünftige, true)));
            Assert.Equal("F", Treffer(api.GetAufgaben(gruppe, SubNodeType.Erledigte)));
            // The expected set is exactly the open tasks created by me: the future B and D
            // (assigned to fremd) are included, but C is not.
            Assert.Equal("ABD", Treffer(api.GetMitarbeiterAufgaben(ich)));
            api.Disconnect();
        }

        [Fact]
        public void Gruppenaufgabe_Uebernehmen_SetztDenAngemeldetenAlsBearbeiter()
        {
            var api = Anmelden();
            // The group ID is fixed, and a new group task starts with no processor, shown as 0.
            var aufgabe = Anlegen(api, Titel("Uebernehmen"), x => { x.AUFGABE_AN_G_ODER_U = "G"; x.AUFGABE_AN_ID = 800000; });
            Assert.Equal(0, aufgabe.BEARBEITET_USERID);

            Assert.True(api.AufgabeÜbernehmen(aufgabe));
            // Taking over a group task stores the logged-in user as processor, and the task then
            // also shows up under MeineAufgaben.
            Assert.Equal(api.DieserMitarbeiter.USER_ID, api.GetAufgabe(aufgabe.A_NR).BEARBEITET_USERID);
            Assert.Contains(aufgabe.A_NR, Nummern(api.GetAufgaben(NodeType.MeineAufgaben, SubNodeType.KeinSubNode)));
            api.Disconnect();
        }

        /// <summary>
        /// Legt einen Mitarbeiter an und wartet, bis die Verwaltung des Servers ihn enthält.
        /// </summary>
        static Mitarbeiter NeuerMitarbeiter(AufgabenApi api, string name)
        {
            // The list is polled every 100 ms for up to 10 seconds until the new user appears. The
            // indexer yields null while the name is missing.
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = name, PASSWORD = "geheim", IsActive = true });
            var bis = DateTime.Now.AddSeconds(10);
            while (api.MitarbeiterlisteAlle[name] == null && DateTime.Now < bis)
                System.Threading.Thread.Sleep(100);
            // If the user is still missing after the timeout, the test fails with the name in the
            // message.
            return api.MitarbeiterlisteAlle[name] ?? throw new InvalidOperationException("Mitarbeiter fehlt: " + name);
        }

        [Fact]
        public void Bearbeitungssperre_NurEinClientBisZurFreigabe()
        {
            var api = Anmelden();
            var name = Titel("sperre");
            var anderer = NeuerMitarbeiter(api, name);
            var aufgabe = Anlegen(api, Titel("Sperre"));
            // The fields are read in this order from the result of the second client's call, so
            // each expected array is DarfBearbeiten followed by the locking user's ID.
            var felder = new[] { "DarfBearbeiten", "WirdBearbeitetVonUserId" };
            using (var zweiter = ZweiterClient.Starte(server.Port, name, "geheim"))
            {
                // admin opens the task for editing first and gets the lock.
                var erster = api.GetAufgabe(aufgabe.A_NR, BearbeitenAktion.Bearbeiten);
                Assert.True(erster.DarfBearbeiten);
                Assert.Equal(aufgabe.TITEL, erster.Aufgabe.TITEL);
                // While admin holds the lock, the second user may not edit and is told admin's ID.
                Assert.Equal(new object[] { false, api.DieserMitarbeiter.USER_ID }, zweiter.RufeUndLies("GetAufgabe", felder, aufgabe.A_NR, BearbeitenAktion.Bearbeiten));

                api.AufgabeFreigeben(aufgabe.A_NR);
                api.GetAufgabe(aufgabe.A_NR);   // die Freigabe hat keine Antwort: erst nach dieser Antwort ist sie sicher verarbeitet
                // After the release the second user obtains the lock, so the result names that
                // user. When admin asks again, it is refused and sees the other user's ID.
                Assert.Equal(new object[] { true, anderer.USER_ID }, zweiter.RufeUndLies("GetAufgabe", felder, aufgabe.A_NR, BearbeitenAktion.Bearbeiten));
                var dritter = api.GetAufgabe(aufgabe.A_NR, BearbeitenAktion.Bearbeiten);
                Assert.False(dritter.DarfBearbeiten);
                Assert.Equal(anderer.USER_ID, dritter.WirdBearbeitetVonUserId);
            }
            api.Disconnect();
        }

        [Fact]
        public void VergesseneAufgaben_JeArt_NurDieFaelligenTreffer()
        {
            var api = Anmelden();
            int ich = api.DieserMitarbeiter.USER_ID, gruppe = new Random().Next(700000, 800000);
            Assert.True(api.SendSql($"INSERT INTO PERSONALGRUPPEN (PG_ID, PG_NAME, PG_N_NR_CHEFF) VALUES ({gruppe}, 'Vergessen{gruppe}', {ich})"));
            var name = Titel("vergessen");
            var anderer = NeuerMitarbeiter(api, name).USER_ID;   // schickt die Verwaltung: der Server liest den Gruppenchef neu
            // Two days ago, so tasks given this due date are overdue.
            var gestern = DateTime.Now.AddDays(-2);
            var n = Titel("Vergessen");
            // There are four tasks: M is created by the other user for me and overdue, F is the
            // same but not overdue, A is assigned to and processed by the other user and overdue,
            // and G is for my group, processed by me and overdue.
            var m = Anlegen(api, n + "M", x => { x.ANLAGE_USERID = anderer; x.AUFGABE_FAELLIG = gestern; });
            var f = Anlegen(api, n + "F", x => x.ANLAGE_USERID = anderer);
            var a = Anlegen(api, n + "A", x => { x.AUFGABE_AN_ID = anderer; x.BEARBEITET_USERID = anderer; x.AUFGABE_FAELLIG = gestern; });
            var g = Anlegen(api, n + "G", x => { x.AUFGABE_AN_G_ODER_U = "G"; x.AUFGABE_AN_ID = gruppe; x.BEARBEITET_USERID = ich; x.AUFGABE_FAELLIG = gestern; });
            var namen = new[] { m, f, a, g }.ToDictionary(x => x.A_NR, x => x.TITEL.Substring(n.Length));
            // Returns the rows of one kind, restricted to this test's tasks and sorted by letter.
            DataRow[] Zeilen(ObjectNachricht.ObjektType art) => api.GetVergesseneAufgaben(art).Rows.Cast<DataRow>()
                .Where(r => namen.ContainsKey(Convert.ToInt64(r["A_NR"]))).OrderBy(r => namen[Convert.ToInt64(r["A_NR"])]).ToArray();

            // Only M counts as my forgotten task; F is not overdue and so appears in no list.
            var meine = Zeilen(ObjectNachricht.ObjektType.MeineAufgabenVergessen);
            Assert.Equal(new[] { m.A_NR }, meine.Select(r => Convert.ToInt64(r["A_NR"])));
            // The user name column holds the other user's name and is compared after trimming
            // whitespace.
            Assert.Equal(name, meine[0]["PERS_A_USERNAME"].ToString().Trim());
            var andere = Zeilen(ObjectNachricht.ObjektType.AndereMitarbeiterVergessen);
            Assert.Equal(new[] { a.A_NR }, andere.Select(r => Convert.ToInt64(r["A_NR"])));
            Assert.Equal(name, andere[0]["PERS_A_USERNAME"].ToString().Trim());
            var gruppen = Zeilen(ObjectNachricht.ObjektType.GruppenAufgabenVergessen);
            Assert.Equal(new[] { g.A_NR }, gruppen.Select(r => Convert.ToInt64(r["A_NR"])));
            Assert.Equal(gruppe, Convert.ToInt32(gruppen[0]["AUFGABE_AN_ID"]));
            // A kind that names no forgotten-task list is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => api.GetVergesseneAufgaben(ObjectNachricht.ObjektType.Aufgabe));

            // Wer keine Gruppe leitet, bekommt keine Gruppenaufgaben (und der Server läuft weiter).
            using (var zweiter = ZweiterClient.Starte(server.Port, name, "geheim"))
            {
                // Runs on a task and is waited for at most 10 seconds, so a server that never
                // answers fails the test instead of blocking it.
                var anfrage = System.Threading.Tasks.Task.Run(() => (DataTable)zweiter.Rufe("GetVergesseneAufgaben", ObjectNachricht.ObjektType.GruppenAufgabenVergessen));
                Assert.True(anfrage.Wait(10000));
                // The other user leads no group, so the answer is an empty table.
                Assert.Equal(0, anfrage.Result.Rows.Count);
            }
            Assert.Single(Zeilen(ObjectNachricht.ObjektType.MeineAufgabenVergessen));
            api.Disconnect();
        }

        [Fact]
        public void Loeschen_AufgabeMitGebuchterZeit_WirdAbgelehnt()
        {
            var api = Anmelden();
            var aufgabe = Anlegen(api, Titel("MitZeit"));
            // Books a time entry for the task directly in AUFGABEN_ZEIT.
            Assert.True(api.SendSql($"INSERT INTO AUFGABEN_ZEIT (A_NR, PERS_N_NR, ANFANGSZEIT, ENDZEIT) VALUES ({aufgabe.A_NR}, {api.DieserMitarbeiter.USER_ID}, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP)"));

            // The result is used as a bool elsewhere and here for its Status and StatusCode.
            var meldung = api.DeleteAufgabe(aufgabe);
            Assert.False(meldung.Status);
            // A refused delete reports status code 501, and the task remains.
            Assert.Equal(501, meldung.StatusCode);
            Assert.True(api.GetAufgabe(aufgabe.A_NR).AUFGABE_EXISTIERT);
            api.Disconnect();
        }

        [Fact]
        public void Aufgaben_OhneAnmeldung_LoginRequired()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            // Every call here must throw LoginRequiredException, since Login was never called on
            // this connection.
            Assert.Throws<LoginRequiredException>(() => api.CreateAufgabe(new Aufgabe()));
            Assert.Throws<LoginRequiredException>(() => api.GetAufgabe(1));
            Assert.Throws<LoginRequiredException>(() => api.GetAufgabe(1, BearbeitenAktion.Bearbeiten));
            Assert.Throws<LoginRequiredException>(() => api.GetAufgaben(NodeType.MeineAufgaben, SubNodeType.KeinSubNode));
            api.Disconnect();
        }
    }
}
