/*
 * Checks that the server accepts connections and logins, keeps running through concurrent logins
 * and logouts of the same employee, and updates its database on start. ServerStartTests uses the
 * shared fixture. ServerDatenbankTests is outside the collection: each of its tests creates its
 * own ServerFixture, stops and restarts it, and inspects its console output through Ausgabe and
 * its database through Abfrage.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AufgabenLibrary;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class ServerStartTests
    {
        readonly ServerFixture server;

        public ServerStartTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Verbinden_UndAlsAdminAnmelden()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);

            Assert.True(api.IsConnected);
            Assert.True(api.Login("admin", "admin"));
            Assert.Equal("admin", api.DieserMitarbeiter.USERNAME);
            Assert.True(api.DieserMitarbeiter.IsAdmin);
            api.Disconnect();
        }

        [Fact]
        public void FalschesPasswort_WirdAbgelehnt()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);

            // A wrong password and an unknown user both return false instead of throwing, and the
            // api stays logged out.
            Assert.False(api.Login("admin", "falsch"));
            Assert.False(api.IsLoggedIn);
            Assert.False(api.Login("niemand", "admin"));
            api.Disconnect();
        }

        [Fact]
        public void GleichzeitigeAnUndAbmeldungenEinesMitarbeiters_BeendenDenServerNicht()
        {
            for (var runde = 0; runde < 5; runde++)
            {
                // Each round starts three separate clients, all logged in as admin at the same
                // time and then disposed at the same time, for five rounds in all.
                var clients = Enumerable.Range(0, 3).Select(_ => ZweiterClient.Starte(server.Port, null, null)).ToArray();
                // The 30-second limit makes a server that has stopped fail the test instead of
                // hanging it.
                Assert.True(Task.WaitAll(clients.Select(c => Task.Run(() => c.Rufe("Login", "admin", "admin"))).ToArray(), 30000), "Anmeldungen hängen: der Server läuft nicht mehr");
                Assert.True(Task.WaitAll(clients.Select(c => Task.Run(() => c.Dispose())).ToArray(), 30000));
            }
            // The pause gives the server time to handle the last disconnects before the final
            // check.
            Thread.Sleep(1000);
            // A new client that can still log in proves the server survived the rounds.
            Assert.True(Task.Run(() => ZweiterClient.Starte(server.Port, "admin", "admin").Dispose()).Wait(30000));
        }
    }

    public class ServerDatenbankTests
    {
        [Fact]
        public async Task ErsterStart_AktualisiertAufVersion26_ZweiterStartAendertNichts()
        {
            // Disposing the fixture at the end of the using block releases this test's private
            // server.
            using (var server = new ServerFixture())
            {
                var api = new AufgabenApi("127.0.0.1", server.Port);
                server.Stoppe();
                // Eine Anfrage an den beendeten Server kehrt zurück, statt auf eine Antwort zu warten.
                var anfrage = Task.Run(() => api.GetKunden());
                // WhenAny returns whichever task finishes first, so equality with anfrage means
                // the request came back before the 10-second delay ran out.
                Assert.True(await Task.WhenAny(anfrage, Task.Delay(10000)) == anfrage, "GetKunden wartet auf den beendeten Server");
                Assert.Contains("Update der Datenbank abgeschlossen", server.Ausgabe);
                Assert.DoesNotContain("Beim updaten der Datenbank ist ein Fehler aufgetreten", server.Ausgabe);
                Assert.Equal("26", server.Abfrage("SELECT TRIM(KEY_VALUE) FROM KONFIGURATION WHERE KEY_NAME = 'DBVERSION';"));

                // The current output length marks where the first run ends, so the substring below
                // holds only the output of the second run.
                var ersterLauf = server.Ausgabe.Length;
                server.Starte();
                server.Stoppe();
                var zweiterLauf = server.Ausgabe.Substring(ersterLauf);
                Assert.Contains("Prüfe auf Datenbank Update", zweiterLauf);
                // The second start checks for an update but performs none, and the version stays
                // at 26.
                Assert.DoesNotContain("Datenbank wird upgedatet", zweiterLauf);
                Assert.Equal("26", server.Abfrage("SELECT TRIM(KEY_VALUE) FROM KONFIGURATION WHERE KEY_NAME = 'DBVERSION';"));
            }
        }

        /// <summary>
        /// Scheitert ein früher Schritt (die Spalte DENYCOUNT gibt es schon), bleibt die Version stehen und der Start scheitert;
        /// Schritt 17 räumt die NULL-Werte trotzdem auf, bevor er die Spalten NOT NULL macht.
        /// </summary>
        [Fact]
        public void FehlgeschlagenerSchritt_HebtDieVersionNicht()
        {
            using (var server = new ServerFixture())
            {
                server.Stoppe();
                // The database file is removed and rebuilt with the repository's create-db.sh
                // through bash; WaitForExit makes sure the script has finished before the table is
                // altered.
                File.Delete(server.DbPfad);
                Process.Start(new ProcessStartInfo("bash", $"\"{Path.Combine(ServerFixture.RepoPfad, "004_AufgabenServer", "db", "create-db.sh")}\" \"{server.DbPfad}\"") { UseShellExecute = false }).WaitForExit();
                // Adding DENYCOUNT ahead of time makes the update step that adds this column fail.
                server.Abfrage("ALTER TABLE AUFGABEN ADD DENYCOUNT SMALLINT;");

                // Starte reports the failed server start as InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => server.Starte());
                Assert.Contains("Beim updaten der Datenbank ist ein Fehler aufgetreten", server.Ausgabe);
                Assert.Equal("1", server.Abfrage("SELECT TRIM(KEY_VALUE) FROM KONFIGURATION WHERE KEY_NAME = 'DBVERSION';"));
                // Reads, from the database's system tables, the field source of the STUNDENLOHN
                // column in PERSONAL.
                Assert.Equal("FLOATNN", server.Abfrage("SELECT TRIM(RDB$FIELD_SOURCE) FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'PERSONAL' AND RDB$FIELD_NAME = 'STUNDENLOHN';"));
            }
        }
    }
}
