/*
 * Exercises the server's configuration flag, raw SQL execution, the RTF description mode and
 * database cleanup through AufgabenApi against the shared server fixture. Each test opens its own
 * connection, logs in as admin where it needs to, and disconnects at the end. Tests that change
 * the ISCONFIGURED key write it back to '0', so later tests in the collection find the server
 * unconfigured. Titles carry a fresh GUID, so tasks from other tests never match the assertions.
 * Cleanup requests are answered asynchronously, so Bereinige waits for the next VerwaltungUpdated
 * event before a test checks the result.
 */
using System;
using System.Data;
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
    /// <summary>
    /// Membership in the "Server" collection makes xUnit run these tests one after another with the
    /// other classes of that collection, and the constructor receives the ServerFixture they share.
    /// </summary>
    [Collection("Server")]
    public class KonfigurationTests
    {
        readonly ServerFixture server;

        public KonfigurationTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void IsConfigured_SetKonfigurationState()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            // Writing '0' by raw SQL first gives the flag a known starting state, whatever earlier
            // tests left behind.
            Assert.True(api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'").Status);
            Assert.False(api.IsConfigured);

            Assert.True(api.SetKonfigurationState().Status);

            Assert.True(api.IsConfigured);
            // On a server that is already configured, a second call throws
            // InvalidOperationException instead of returning a failed status, so the switch works
            // only once.
            Assert.Throws<InvalidOperationException>(() => api.SetKonfigurationState());
            // Puts the flag back to unconfigured for the tests that follow.
            Assert.True(api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'").Status);
            api.Disconnect();
        }

        [Fact]
        public void SendSql_FuehrtAusUndMeldetFehler()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            // The "N" format gives 32 hex digits without hyphens, so the marker can go into SQL
            // literals and titles without quoting problems.
            var kennung = Guid.NewGuid().ToString("N");
            var A_NR = KommentarTests.NeueAufgabe(api, "Sql " + kennung);

            Assert.True(api.SendSql($"UPDATE AUFGABEN SET TITEL = 'Sql geaendert {kennung}' WHERE A_NR = {A_NR}").Status);
            Assert.Equal("Sql geaendert " + kennung, api.GetAufgabe(A_NR).TITEL);

            // A statement on a table that does not exist does not throw on the client: it returns
            // a status with Status false and the server's exception, whose message names the
            // table.
            var fehler = api.SendSql("UPDATE GIBT_ES_NICHT SET X = 1");
            Assert.False(fehler.Status);
            Assert.Contains("GIBT_ES_NICHT", fehler.Exception.Message);
            api.Disconnect();
        }

        [Fact]
        public void SendSql_OhneLogin_NurSolangeNichtKonfiguriert()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            // This call runs before any login; it is accepted only because the server is still
            // unconfigured, and the statement itself marks the server as configured.
            Assert.True(api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '1' WHERE KEY_NAME = 'ISCONFIGURED'").Status);

            // Now that the server is configured, the same unauthenticated call is refused with
            // LoginRequiredException.
            Assert.Throws<LoginRequiredException>(() => api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'"));

            Assert.True(api.Login("admin", "admin"));
            Assert.True(api.SendSql("UPDATE KONFIGURATION SET KEY_VALUE = '0' WHERE KEY_NAME = 'ISCONFIGURED'").Status);
            api.Disconnect();
        }

        [Fact]
        public void SwitchRtfMode_SchaltetDieRtfBeschreibung()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var A_NR = KommentarTests.NeueAufgabe(api, "Rtf " + Guid.NewGuid().ToString("N"));
            // In the interpolated string, doubled braces give single braces and the escaped
            // backslash gives one backslash, so the stored text is {\rtf1 Rtf}, which is the exact
            // value expected once RTF mode is back on.
            Assert.True(api.SendSql($"UPDATE AUFGABEN SET BESCHREIBUNG_RTF = '{{\\rtf1 Rtf}}' WHERE A_NR = {A_NR}").Status);

            // SwitchRtfMode returns the mode now in force; with RTF off the task comes back with
            // an empty or null RTF description, hence the ?? "".
            Assert.False(api.SwitchRtfMode(false));
            Assert.False(api.RtfModeEnabled);
            Assert.Equal("", api.GetAufgabe(A_NR).BESCHREIBUNG_RTF ?? "");

            Assert.True(api.SwitchRtfMode(true));
            Assert.True(api.RtfModeEnabled);
            Assert.Equal("{\\rtf1 Rtf}", api.GetAufgabe(A_NR).BESCHREIBUNG_RTF);
            api.Disconnect();
        }

        /// <summary>
        /// Sends one cleanup request and blocks until the server's next administration update
        /// arrives, so the caller can check the database afterwards.
        /// </summary>
        static void Bereinige(AufgabenApi api, DatenbankbereinigungNachricht nachricht)
        {
            using (var verwaltung = new ManualResetEvent(false))
            {
                EventHandler handler = (s, e) => verwaltung.Set();
                // The handler is attached before the request is sent, so an update that arrives
                // quickly is not missed.
                api.VerwaltungUpdated += handler;
                api.StarteDatenbankbereinigung(new ClientProtokoll<DatenbankbereinigungNachricht>(nachricht));
                // The 10-second limit turns a missing update into a failed assertion instead of a
                // test that hangs.
                Assert.True(verwaltung.WaitOne(10000), "keine Verwaltung nach der Bereinigung");
                api.VerwaltungUpdated -= handler;
            }
        }

        [Fact]
        public void StarteDatenbankbereinigung_JedeReinigungsAktion()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var kennung = Guid.NewGuid().ToString("N");
            var alt = KommentarTests.NeueAufgabe(api, "Alt erledigt " + kennung);
            var neu = KommentarTests.NeueAufgabe(api, "Neu erledigt " + kennung);
            foreach (var A_NR in new[] { alt, neu })
            {
                var aufgabe = api.GetAufgabe(A_NR);
                aufgabe.ERLEDIGT_PROZENT = 100;
                Assert.True(api.UpdateAufgabe(aufgabe).Status);
            }
            // Only the task alt gets a due date in 2020, before the 2021-01-01 cutoff used next;
            // neu keeps its current date, so the cleanup removes alt and keeps neu.
            Assert.True(api.SendSql($"UPDATE AUFGABEN_ERLEDIGT SET AUFGABE_FAELLIG = '2020-01-01 12:00:00' WHERE A_NR = {alt}").Status);

            Bereinige(api, new DatenbankbereinigungNachricht(ReinigungsAktion.ErledigteAufgabenLöschen, new DateTime(2021, 1, 1)));
            // Both titles contain kennung, so the search lists exactly the tasks that survived the
            // cleanup.
            Assert.Equal(new[] { neu }, api.GetAufgabenIdByTitel(kennung, false).AsEnumerable().Select(r => Convert.ToInt64(r["A_NR"])).ToArray());

            var mitarbeiter = ChatTests.NeuerMitarbeiter(api, "bereinigt" + kennung.Substring(0, 8), "x");
            // One entry from 2020 worth 5 points and one from 2022 worth 3: removing points older
            // than 2021-01-01 leaves only the 3 points in the 2019–2023 range.
            Assert.True(api.SendSql($"INSERT INTO PUNKTE_VERLAUF (PUNK_N_PERSNR, PUNK_D_ERHALT, PUNK_N_ANZAHL, PUNK_A_TITEL) VALUES ({mitarbeiter.USER_ID}, '2020-01-01 12:00:00', 5, 'Alt')").Status);
            Assert.True(api.SendSql($"INSERT INTO PUNKTE_VERLAUF (PUNK_N_PERSNR, PUNK_D_ERHALT, PUNK_N_ANZAHL, PUNK_A_TITEL) VALUES ({mitarbeiter.USER_ID}, '2022-01-01 12:00:00', 3, 'Neu')").Status);
            var zeitraum = new Zeitraum(new DateTime(2019, 1, 1), new DateTime(2023, 1, 1));

            Bereinige(api, new DatenbankbereinigungNachricht(ReinigungsAktion.PunkteLöschen, new DateTime(2021, 1, 1)));
            Assert.Equal(3, api.GetMitarbeiterPunkte(mitarbeiter, zeitraum).PunkteZeitraum);

            // This overload of the message removes the given employee, after which the full
            // employee list has no entry for the name.
            Bereinige(api, new DatenbankbereinigungNachricht(mitarbeiter));
            Assert.Null(api.MitarbeiterlisteAlle[mitarbeiter.USERNAME]);
            api.Disconnect();
        }
    }
}
