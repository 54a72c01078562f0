/*
 * Tests the task search GetAufgabenIdByTitel, which returns a DataTable. Treffer turns each row
 * into "number:title:status", so the expected result compares as one string array in the order the
 * server returns the rows.
 */
using System;
using System.Data;
using System.Linq;
using AufgabenLibrary;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class SucheTests
    {
        readonly ServerFixture server;

        public SucheTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Trailing blanks are trimmed from STATUS, so the comparison sees only the status word.
        /// </summary>
        static string[] Treffer(AufgabenApi api, string suche, bool nurMitZeiterfassung) =>
            api.GetAufgabenIdByTitel(suche, nurMitZeiterfassung).AsEnumerable().Select(r => $"{r["A_NR"]}:{r["TITEL"]}:{r["STATUS"].ToString().Trim()}").ToArray();

        [Fact]
        public void GetAufgabenIdByTitel_MitUndOhneZeiterfassung()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var kennung = Guid.NewGuid().ToString("N");
            var ohneZeit = KommentarTests.NeueAufgabe(api, "Suche ohne Zeit " + kennung);
            var mitZeit = KommentarTests.NeueAufgabe(api, "Suche mit Zeit " + kennung);
            // A time entry for employee 1, starting and ending now, is enough to give mitZeit
            // recorded time.
            Assert.True(api.SendSql($"INSERT INTO AUFGABEN_ZEIT (A_NR, PERS_N_NR, ANFANGSZEIT, ENDZEIT) VALUES ({mitZeit}, 1, CURRENT_TIMESTAMP, CURRENT_TIMESTAMP)").Status);

            // Without the filter both tasks match kennung, and the expected order lists the task
            // with time first.
            Assert.Equal(new[] { $"{mitZeit}:Suche mit Zeit {kennung}:Aktiv", $"{ohneZeit}:Suche ohne Zeit {kennung}:Aktiv" }, Treffer(api, kennung, false));
            // With nurMitZeiterfassung set, only tasks that have a time entry remain.
            Assert.Equal(new[] { $"{mitZeit}:Suche mit Zeit {kennung}:Aktiv" }, Treffer(api, kennung, true));
            api.Disconnect();
        }

        [Fact]
        public void GetAufgabenIdByTitel_OhneGrossKlein_ErledigteUndNachNummer()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var kennung = Guid.NewGuid().ToString("N");
            var A_NR = KommentarTests.NeueAufgabe(api, "Erledigt " + kennung);
            var aufgabe = api.GetAufgabe(A_NR);
            // At 100 percent done the search reports the task's status as Erledigt.
            aufgabe.ERLEDIGT_PROZENT = 100;
            Assert.True(api.UpdateAufgabe(aufgabe).Status);

            // The upper-cased search text still finds the task, so the title search ignores case.
            Assert.Equal(new[] { $"{A_NR}:Erledigt {kennung}:Erledigt" }, Treffer(api, "ERLEDIGT " + kennung.ToUpper(), false));
            // Searching for the number also finds the task; Contains is used because other titles
            // may contain the same digits.
            Assert.Contains($"{A_NR}:Erledigt {kennung}:Erledigt", Treffer(api, A_NR.ToString(), false));
            api.Disconnect();
            // Auch diese Verbindung trennen: sonst legt ihre Verwaltung (Mitarbeiter 0) den Mitarbeiter späterer AufgabenApis dieser AppDomain um.
            var ohneAnmeldung = new AufgabenApi("127.0.0.1", server.Port);
            // Searching without a login throws LoginRequiredException.
            Assert.Throws<AufgabenLibrary.Exceptions.LoginRequiredException>(() => ohneAnmeldung.GetAufgabenIdByTitel(kennung, false));
            ohneAnmeldung.Disconnect();
        }
    }
}
