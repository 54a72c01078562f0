/*
 * Tests the employee and work-group administration of AufgabenApi against the shared server. Each
 * change is sent to the server and comes back as a notification that refreshes Mitarbeiterliste,
 * MitarbeiterlisteAlle and Arbeitsgruppen asynchronously. Each change is therefore followed by
 * Warte, which polls a condition every 100 ms for up to 15 seconds and then asserts it. Names get
 * a GUID suffix so runs do not collide. The last two tests check that once ISCONFIGURED is set,
 * administration requires a login both in AufgabenApi and on the server itself, and they restore
 * the flag afterwards.
 */
using System;
using System.Linq;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class VerwaltungTests
    {
        readonly ServerFixture server;

        public VerwaltungTests(ServerFixture server)
        {
            this.server = server;
        }

        AufgabenApi Anmelden()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            return api;
        }

        /// <summary>
        /// The condition is checked once more after the loop, so the test passes only if it holds
        /// at the end; a condition that turns true just before the deadline still passes.
        /// </summary>
        static void Warte(Func<bool> bedingung, string was)
        {
            var bis = DateTime.Now.AddSeconds(15);
            while (!bedingung() && DateTime.Now < bis)
                Thread.Sleep(100);
            Assert.True(bedingung(), was);
        }

        /// <summary>
        /// A name is art followed by 8 hex digits, for example "gruppe1a2b3c4d".
        /// </summary>
        static string Name(string art) => art + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The result of CreateMitarbeiter is not checked; the new employee appears in the list
        /// only after the server's notification, and until then the indexer returns null.
        /// </summary>
        static Mitarbeiter LegeMitarbeiterAn(AufgabenApi api, string name)
        {
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = name, PASSWORD = "geheim", EMAIL = name + "@test" });
            Warte(() => api.Mitarbeiterliste[name] != null, "neuer Mitarbeiter in der Liste");
            return api.Mitarbeiterliste[name];
        }

        [Fact]
        public void Verwaltung_NachLoginGefuellt_ZweiterClientAnUndAbmelden()
        {
            var api = Anmelden();
            Assert.Equal("admin", api.DieserMitarbeiter.USERNAME);
            Assert.NotNull(api.Mitarbeiterliste["admin"]);
            Assert.NotNull(api.MitarbeiterlisteAlle["admin"]);
            Assert.NotNull(api.Arbeitsgruppen);
            int updates = 0, laufend = 0, ueberlappend = 0;
            // laufend counts handlers running at that moment; a count above 1 means two handlers
            // overlap. The 100 ms sleep widens that window, so any overlap would be seen.
            api.VerwaltungUpdated += (s, e) =>
            {
                Interlocked.Increment(ref updates);
                if (Interlocked.Increment(ref laufend) > 1)
                    Interlocked.Increment(ref ueberlappend);
                Thread.Sleep(100);
                Interlocked.Decrement(ref laufend);
            };

            var name = Name("kollege");
            LegeMitarbeiterAn(api, name);
            Assert.True(updates > 0);
            // Schnell aufeinanderfolgende Meldungen laufen nacheinander, nicht gleichzeitig.
            var vorher = updates;
            for (var i = 0; i < 5; i++)
                api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = Name("gruppe") });
            // Waits for at least five more updates, and for the last handler to finish, before the
            // overlap count is checked.
            Warte(() => updates >= vorher + 5 && laufend == 0, "eine Meldung je neue Gruppe");
            Assert.Equal(0, ueberlappend);
            // The current online count is the baseline, so employees logged in by other tests do
            // not affect the check.
            var online = api.GetUserOnlineAnzahl();

            // The second client runs as the new employee, which must raise the online count by one
            // and mark that name online.
            var zweiter = ZweiterClient.Starte(server.Port, name, "geheim");
            Warte(() => api.GetUserOnlineAnzahl() == online + 1 && api.Mitarbeiterliste.IstOnline(name), "zweiter Client online");
            // Rufe runs DieserMitarbeiter in the other client and returns its result, which must
            // be the new employee.
            Assert.Equal(name, ((Mitarbeiter)zweiter.Rufe("DieserMitarbeiter")).USERNAME);

            zweiter.Dispose();
            Warte(() => api.GetUserOnlineAnzahl() == online && !api.Mitarbeiterliste.IstOnline(name), "zweiter Client offline");
            api.Disconnect();
        }

        [Fact]
        public void Mitarbeiter_AnlegenAendernZuweisenLoeschen_PunkteUndAuslastung()
        {
            var api = Anmelden();
            var gruppe = Name("gruppe");
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = gruppe });
            Warte(() => api.Arbeitsgruppen[gruppe] != null, "Gruppe angelegt");
            var name = Name("mitarbeiter");
            var m = LegeMitarbeiterAn(api, name);
            Assert.True(m.IsActive);

            m.EMAIL = "neu@test";
            m.MAX_AUFGABEN = 7;
            api.UpdateMitarbeiter(m);
            Warte(() => api.Mitarbeiterliste[name].EMAIL == "neu@test" && api.Mitarbeiterliste[name].MAX_AUFGABEN == 7, "Mitarbeiter geändert");

            m = api.Mitarbeiterliste[name];
            // The group's id is added to the local membership list, and MitarbeiterGruppenZuweisen
            // sends that list to the server.
            m.GruppenMitgliedschaften.Add(api.Arbeitsgruppen[gruppe].GRUPPEN_ID);
            api.MitarbeiterGruppenZuweisen(m);
            Warte(() => api.Mitarbeiterliste[name].GruppenMitgliedschaften.Contains(api.Arbeitsgruppen[gruppe].GRUPPEN_ID), "Gruppe zugewiesen");

            var heute = DateTime.Today;
            // Five points, dated now, for the new employee.
            api.SendSql($"INSERT INTO PUNKTE_VERLAUF (PUNK_N_PERSNR, PUNK_D_ERHALT, PUNK_N_ANZAHL, PUNK_A_TITEL) VALUES ({m.USER_ID}, CURRENT_TIMESTAMP, 5, 'Test')");
            // The task starts two days ago, is due in three days and is 10 percent done; GEN_ID
            // takes the next number from the task generator.
            api.SendSql($"INSERT INTO AUFGABEN (A_NR, TITEL, AUFGABE_START, AUFGABE_FAELLIG, ERLEDIGT_PROZENT, AUFGABE_DAUER, BEARBEITET_USERID) VALUES (GEN_ID(GEN_AUFGABEN_ID, 1), 'Auslastung', '{heute.AddDays(-2):yyyy-MM-dd}', '{heute.AddDays(3):yyyy-MM-dd}', 10, 2, {m.USER_ID})");
            // For yesterday to today, the employee must show the 5 points, one rewarded task and
            // one history row.
            var punkte = api.GetMitarbeiterPunkte(m, new Zeitraum(heute.AddDays(-1), heute));
            Assert.True(punkte.PunkteEmpfangen);
            Assert.Equal(5, punkte.PunkteZeitraum);
            Assert.Equal(1, punkte.AnzahlAufgabenVergütet);
            Assert.Equal(1, punkte.PunkteVerlauf.Rows.Count);
            // Auch eine Aufgabe, die erst im Zeitraum beginnt, fällt in ihn.
            api.SendSql($"INSERT INTO AUFGABEN (A_NR, TITEL, AUFGABE_START, AUFGABE_FAELLIG, ERLEDIGT_PROZENT, AUFGABE_DAUER, BEARBEITET_USERID) VALUES (GEN_ID(GEN_AUFGABEN_ID, 1), 'Auslastung ab heute', '{heute:yyyy-MM-dd}', '{heute.AddDays(3):yyyy-MM-dd}', 20, 2, {m.USER_ID})");
            // The range from yesterday to tomorrow covers the older task and the one starting
            // today, so the sorted percentages are 10 and 20.
            var auslastung = api.GetMitarbeiterAuslastung(new Zeitraum(heute.AddDays(-1), heute.AddDays(1)), m.USER_ID);
            Assert.Equal(new[] { 10, 20 }, auslastung.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["ERLEDIGT_PROZENT"])).OrderBy(p => p));

            api.DeleteMitarbeiter(m);
            // A deleted employee must disappear from both the full list and the active list.
            Warte(() => api.MitarbeiterlisteAlle[name] == null && api.Mitarbeiterliste[name] == null, "Mitarbeiter gelöscht");
            api.Disconnect();
        }

        [Fact]
        public void DomainLogin_MeldetGespeichertenBenutzerAn()
        {
            var api = Anmelden();
            // An employee named after the current OS user is created if missing, so the domain
            // login has a stored user to find.
            if (api.MitarbeiterlisteAlle[Environment.UserName] == null)
                LegeMitarbeiterAn(api, Environment.UserName);
            api.Disconnect();

            var domain = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(domain.DomainLogin());
            // The names are upper-cased before comparing, so only a difference in case is ignored.
            Assert.Equal(Environment.UserName.ToUpper(), domain.DieserMitarbeiter.USERNAME.ToUpper());
            domain.Disconnect();
        }

        [Fact]
        public void Arbeitsgruppen_AnlegenAendernLoeschen()
        {
            var api = Anmelden();
            var name = Name("gruppe");
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = name, GRUPPENCHEF_ID = api.DieserMitarbeiter.USER_ID });
            Warte(() => api.Arbeitsgruppen[name] != null, "Gruppe angelegt");
            var gruppe = api.Arbeitsgruppen[name];
            Assert.Equal("admin", gruppe.GRUPPENCHEF_NAME);
            // The admin's IstGruppenChefVon is refreshed by notification as well, so it is waited
            // for separately.
            Warte(() => api.DieserMitarbeiter.IstGruppenChefVon.Contains(gruppe.GRUPPEN_ID), "admin ist Gruppenchef");

            var neu = Name("umbenannt");
            gruppe.GRUPPEN_NAME = neu;
            api.UpdateArbeitsgruppe(gruppe);
            // The new name may not be listed yet, hence ?.; the old name must also be gone.
            Warte(() => api.Arbeitsgruppen[neu]?.GRUPPEN_ID == gruppe.GRUPPEN_ID && api.Arbeitsgruppen[name] == null, "Gruppe umbenannt");

            api.DeleteArbeitsgruppe(gruppe);
            // Contains checks by group id, so a group that vanished under any name counts as
            // deleted.
            Warte(() => !api.Arbeitsgruppen.Contains(gruppe.GRUPPEN_ID), "Gruppe gelöscht");
            api.Disconnect();
        }

        [Fact]
        public void Verbindung_TrennenUndWiederAnmelden()
        {
            var api = Anmelden();
            api.Disconnect();
            // After Disconnect the api is neither connected nor logged in, and a call that needs a
            // login throws LoginRequiredException on the client.
            Assert.False(api.IsConnected);
            Assert.False(api.IsLoggedIn);
            Assert.Throws<LoginRequiredException>(() => api.GetMitarbeiterAuslastung(new Zeitraum(DateTime.Today, DateTime.Today), 1));

            // The same api object can connect and log in again, and it refills the employee list.
            Assert.True(api.Connect());
            Assert.True(api.Login("admin", "admin"));
            Assert.Equal("admin", api.DieserMitarbeiter.USERNAME);
            Assert.NotNull(api.Mitarbeiterliste["admin"]);
            api.Disconnect();
        }

        [Fact]
        public void OhneAnmeldung_VerwaltungNurVorDerKonfiguration()
        {
            var api = Anmelden();
            // The old flag is kept so the test can restore it at the end.
            var warKonfiguriert = api.IsConfigured;
            api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'");
            api.Disconnect();
            // Reconnecting without a login while the server is unconfigured allows administration
            // without an account.
            Assert.True(api.Connect());

            var name = Name("einrichtung");
            api.CreateArbeitsgruppe(new Arbeitsgruppe { GRUPPEN_NAME = name });
            Warte(() => api.Arbeitsgruppen[name] != null, "Gruppe ohne Anmeldung angelegt");
            // After the flag is set, the same api refuses deletion and employee creation until
            // someone logs in.
            api.SetKonfigurationState();
            Assert.True(api.IsConfigured);
            Assert.Throws<LoginRequiredException>(() => api.DeleteArbeitsgruppe(api.Arbeitsgruppen[name]));
            Assert.Throws<LoginRequiredException>(() => api.CreateMitarbeiter(new Mitarbeiter { USERNAME = name }));

            Assert.True(api.Login("admin", "admin"));
            api.DeleteArbeitsgruppe(api.Arbeitsgruppen[name]);
            Warte(() => api.Arbeitsgruppen[name] == null, "Gruppe gelöscht");
            // The flag is reset only if the server was unconfigured before; otherwise it stays
            // set.
            if (!warKonfiguriert)
                api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'");
            api.Disconnect();
        }

        /// <summary>
        /// Der Server selbst hält die Regel der AufgabenApi ein: Protokolle, die ohne ihre Prüfung ankommen, führt er nach der
        /// Konfiguration ohne Anmeldung nicht aus.
        /// </summary>
        [Fact]
        public void OhneAnmeldung_ServerFuehrtNachDerKonfigurationNichtsAus()
        {
            var admin = Anmelden();
            var warKonfiguriert = admin.IsConfigured;
            // The server is forced into the configured state, where unauthenticated requests must
            // be refused.
            admin.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '1' WHERE KEY_NAME = 'ISCONFIGURED'");
            var api = new AufgabenApi("127.0.0.1", server.Port);
            var name = Name("ohnelogin");
            try
            {
                // Sending the protocol directly skips AufgabenApi's login check, and no reply is
                // awaited for it.
                new ClientProtokoll<MitarbeiterNachricht>(new MitarbeiterNachricht(new Mitarbeiter { USERNAME = name, PASSWORD = "pw", IsActive = true },
                    MitarbeiterNachricht.MitarbeiterAktion.Angelegen)).Send(api.ServerConnection.Connection);
                // The server answers the unauthenticated SQL with a failed status that carries
                // LoginRequiredException.
                var sql = (ServerProtokoll<StatusNachricht>)UpdateTests.Anfrage(api, new ClientProtokoll<SqlNachricht>(
                    new SqlNachricht("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'")));
                Assert.False(sql.Nachricht.Status);
                Assert.IsType<LoginRequiredException>(sql.Nachricht.Exception);
                // The admin still sees the server as configured, so the SQL that would have
                // cleared the flag did not run.
                Assert.True(admin.IsConfigured);
                // A custom data request from the same unauthenticated connection is answered with
                // OperationFailedNachricht.
                Assert.IsType<ServerProtokoll<OperationFailedNachricht>>(UpdateTests.Anfrage(api, new ClientProtokoll<RequestDataNachricht>(
                    new RequestDataNachricht("SELECT * FROM PERSONAL", RequestDataAktion.Custom))));

                // Die Antworten kamen nach dem Mitarbeiter-Protokoll derselben Verbindung: es ist verarbeitet.
                var probe = new AufgabenApi("127.0.0.1", server.Port);
                // Logging in with the new name fails, so the employee from the first protocol was
                // never created.
                Assert.False(probe.Login(name, "pw"));
                probe.Disconnect();
            }
            finally
            {
                // The finally block restores the earlier flag and closes both connections even
                // when an assertion fails.
                if (!warKonfiguriert)
                    admin.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'");
                api.Disconnect();
                admin.Disconnect();
            }
        }
    }
}
