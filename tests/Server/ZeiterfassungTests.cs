/*
 * Runs the time-tracking calls of AufgabenApi against the real server started by ServerFixture and
 * checks what later reads return. One test starts, annotates and ends a live entry, then backfills
 * and corrects a second entry. The other builds billable and non-billable tasks for one new
 * customer and checks the time-range evaluations per task, customer and employee. Both log in as
 * admin, work only on freshly created numbers so they do not clash with data from other tests, and
 * disconnect at the end.
 */
using System;
using System.Data;
using System.Linq;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class ZeiterfassungTests
    {
        /// <summary>
        /// xUnit injects the one ServerFixture instance shared by the whole "Server" collection, so
        /// the database keeps data from earlier tests.
        /// </summary>
        readonly ServerFixture server;

        public ZeiterfassungTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Zeiterfassung_Starten_Beenden_Nachtragen_Korrigieren()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var aufgabe = KundenTests.NeueKundenaufgabe(api, KundenTests.NeueNummer(), true);

            // The new entry gets a positive Z_IDX, and it must then be the one
            // GetAktiveZeiterfassung reports.
            var laufend = api.ZeiterfassungStarten(aufgabe.A_NR);
            Assert.True(laufend.Z_IDX > 0);
            Assert.Equal(laufend.Z_IDX, api.GetAktiveZeiterfassung().Z_IDX);
            laufend.NOTIZ = "Notiz eins";
            api.ZeiterfassungNotizUpdaten(laufend);
            Assert.Equal("Notiz eins", api.GetZeiterfassung(laufend.Z_IDX).NOTIZ);
            // After ending, no active entry may remain, and the stored row must have its active
            // flag cleared.
            api.ZeiterfassungBeenden(laufend);
            Assert.Null(api.GetAktiveZeiterfassung());
            Assert.False(api.GetZeiterfassung(laufend.Z_IDX).ZEITERFASSUNG_IST_AKTIV);

            var von = DateTime.Today.AddHours(8);
            var nachgetragen = api.ZeitNachtragen(aufgabe.A_NR, new Zeitraum(von, von.AddMinutes(90)), "nachgetragen");
            var gelesen = api.GetZeiterfassung(nachgetragen.Z_IDX);
            Assert.Equal(von.AddMinutes(90), gelesen.ENDZEIT);
            Assert.Equal("nachgetragen", gelesen.NOTIZ);
            // Only the backfilled 90 minutes are expected here, so the entry started and ended
            // moments before must add 0 whole minutes.
            Assert.Equal(90, api.GetAufgabenZeit(aufgabe.A_NR));

            gelesen.ENDZEIT = von.AddMinutes(30);
            // Shortening the end from 8:00+90 to 8:00+30 must lower the task total from 90 to 30,
            // while both entries (live and backfilled) stay, giving 2 rows.
            api.ZeitKorrigieren(gelesen);
            Assert.Equal(von.AddMinutes(30), api.GetZeiterfassung(nachgetragen.Z_IDX).ENDZEIT);
            Assert.Equal(30, api.GetAufgabenZeit(aufgabe.A_NR));
            Assert.Equal(2, api.GetZeiten(aufgabe.A_NR).Rows.Count);
            api.Disconnect();
        }
            [Fact]
        public void Auswertungen_NachAufgabeKundeMitarbeiter_UndKundenImZeitraum()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var nr = KundenTests.NeueNummer();
            Assert.True(api.InsertKunde(new Kunde { Kundennummer = nr, Kundenname = "Auswertung " + nr }).Status);
            var abzurechnen = KundenTests.NeueKundenaufgabe(api, nr, true);
            var intern = KundenTests.NeueKundenaufgabe(api, nr, false);
            // Base time is 9:00 three days ago. The third entry lies 10 days earlier still, which
            // is before the range start of today minus 4 days.
            var von = DateTime.Today.AddDays(-3).AddHours(9);
            api.ZeitNachtragen(abzurechnen.A_NR, new Zeitraum(von, von.AddMinutes(45)), "a");
            api.ZeitNachtragen(intern.A_NR, new Zeitraum(von.AddHours(1), von.AddHours(1).AddMinutes(15)), "b");
            api.ZeitNachtragen(abzurechnen.A_NR, new Zeitraum(von.AddDays(-10), von.AddDays(-10).AddMinutes(5)), "ausserhalb");
            var zeitraum = new Zeitraum(DateTime.Today.AddDays(-4), DateTime.Today);
            intern.ERLEDIGT_PROZENT = 100; // erledigte Aufgaben zählen weiter mit (AUFGABEN_ERLEDIGT)
            Assert.True(api.UpdateAufgabe(intern).Status);
            // A task at 100 percent no longer appears in GetAufgaben, yet its times must still
            // count below.
            Assert.DoesNotContain(api.GetAufgaben(nr), a => a.A_NR == intern.A_NR);

            Assert.Equal(2, api.GetZeiten(abzurechnen.A_NR).Rows.Count);
            // With only range and customer given, only the entry on the task created with true is
            // expected; passing false also yields the internal one.
            Assert.Equal(new[] { "a" }, api.GetZeiten(zeitraum, nr).Rows.Cast<DataRow>().Select(r => r["NOTIZ"].ToString()));
            Assert.Equal(2, api.GetZeiten(zeitraum, nr, false).Rows.Count);
            // Filtering by the logged-in user's USER_ID must include the internal entry with its
            // customer number and leave out the one outside the range.
            var meine = api.GetZeiten(zeitraum, api.DieserMitarbeiter.USER_ID, false).Rows.Cast<DataRow>();
            Assert.Contains(meine, r => r["NOTIZ"].ToString() == "b" && r["KUNDENNUMMER"].ToString() == nr);
            Assert.DoesNotContain(meine, r => r["NOTIZ"].ToString() == "ausserhalb");

            // Picks this test's customer row from the per-customer totals, so rows for other
            // customers do not matter.
            DataRow Kunde(bool nurAbzurechnende) => api.GetKunden(zeitraum, nurAbzurechnende).Rows.Cast<DataRow>().Single(r => r["KUNDENNUMMER"].ToString() == nr);
            Assert.Equal(45, Convert.ToInt32(Kunde(true)["MINUTEN"]));
            // 60 is 45 billable plus 15 internal minutes; the 5-minute entry is outside the range.
            Assert.Equal(60, Convert.ToInt32(Kunde(false)["MINUTEN"]));
            Assert.Equal("Auswertung " + nr, Kunde(true)["KUNDENNAME"]);
            api.Disconnect();
        }
    }
}
