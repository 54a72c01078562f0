/*
 * Covers customer records through AufgabenApi: creating, renaming and deleting a customer together
 * with the tasks that carry its number, the server's refusals with their status codes, and
 * customers read from the import plug-in. NeueNummer and NeueKundenaufgabe are shared helpers: the
 * first makes a unique customer number, the second creates a customer task and reads it back by
 * title, because creation returns only a status. A rename names the old number in AlteKundennummer
 * and the new one in Kundennummer, and the tasks follow the customer to the new number.
 */
using System;
using System.IO;
using System.Linq;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class KundenTests
    {
        readonly ServerFixture server;

        public KundenTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// "K" plus the first 8 hex digits of a fresh GUID gives a 9-character number such as
        /// "K3f2a9c01".
        /// </summary>
        internal static string NeueNummer() => "K" + Guid.NewGuid().ToString("N").Substring(0, 8);

        internal static Aufgabe NeueKundenaufgabe(AufgabenApi api, string kundennummer, bool abrechnen)
        {
            var titel = "Kundenaufgabe " + Guid.NewGuid().ToString("N");
            // Creator and editor are both set to the logged-in employee, so the api must be logged
            // in before this helper is called.
            var status = api.CreateAufgabe(new Aufgabe
            {
                TITEL = titel, KUNDENNUMMER = kundennummer, IST_KUNDENAUFGABE = true, AUFGABE_WIRD_ABGERECHNET = abrechnen,
                ANLAGE_USERID = api.DieserMitarbeiter.USER_ID, BEARBEITET_USERID = api.DieserMitarbeiter.USER_ID,
            });
            Assert.True(status.Status, status.Exception?.ToString());
            // Single throws unless exactly one task has this title; the GUID in the title keeps
            // the match unique.
            return api.GetAufgaben(kundennummer).Single(a => a.TITEL == titel);
        }

        [Fact]
        public void Kunde_Anlegen_Aendern_Loeschen()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var nr = NeueNummer();
            var kunde = new Kunde { Kundennummer = nr, Kundenname = "Muster " + nr, Ort = "Ulm" };

            var status = api.InsertKunde(kunde);
            Assert.True(status.Status, status.Exception?.ToString());
            Assert.Equal("Ulm", api.GetKunde(nr).Ort);
            Assert.Contains(api.GetKunden(), k => k.Kundennummer == nr);
            // The lower-cased number still finds exactly one customer, so this lookup ignores
            // case.
            Assert.Single(api.GetKunden(nr.ToLower()));

            var aufgabe = NeueKundenaufgabe(api, nr, false);
            var neu = NeueNummer();
            Assert.True(api.UpdateKunde(new Kunde { AlteKundennummer = nr, Kundennummer = neu, Kundenname = "Umbenannt", Ort = "Ulm" }).Status);
            Assert.Null(api.GetKunde(nr));
            Assert.Equal("Umbenannt", api.GetKunde(neu).Kundenname);
            // After the rename, the task is listed only under the new number.
            Assert.Empty(api.GetAufgaben(nr));
            Assert.Equal(aufgabe.A_NR, api.GetAufgaben(neu).Single().A_NR);

            // Die Datenbank lässt einen Kunden, an dem eine Aufgabe hängt, nicht unmittelbar löschen.
            Assert.False(api.SendSql($"DELETE FROM KUNDEN WHERE KUNDENNUMMER = '{neu}'").Status);
            // DeleteKunde succeeds where the raw DELETE fails: the task remains afterwards with an
            // empty customer number, so the task is detached from the customer before the customer
            // is removed.
            Assert.True(api.DeleteKunde(api.GetKunde(neu)).Status);
            Assert.Null(api.GetKunde(neu));
            Assert.Empty(api.GetAufgaben(neu));
            Assert.Equal("", api.GetAufgabe(aufgabe.A_NR).KUNDENNUMMER);
            api.Disconnect();
        }
            [Fact]
        public void Ablehnungen_VergebeneNummer500_AbzurechnendeZeiten501()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var nr = NeueNummer();
            Assert.True(api.InsertKunde(new Kunde { Kundennummer = nr, Kundenname = "Erster" }).Status);

            // Inserting a number that is already taken fails with status code 500 and leaves the
            // first record unchanged.
            var doppelt = api.InsertKunde(new Kunde { Kundennummer = nr, Kundenname = "Zweiter" });
            Assert.False(doppelt.Status);
            Assert.Equal(500, doppelt.StatusCode);
            Assert.Equal("Erster", api.GetKunde(nr).Kundenname);
            var andere = NeueNummer();
            Assert.True(api.InsertKunde(new Kunde { Kundennummer = andere, Kundenname = "Anderer" }).Status);
            // Renaming another customer to a number that is already taken is refused as well, and
            // that customer keeps its old name.
            Assert.False(api.UpdateKunde(new Kunde { AlteKundennummer = andere, Kundennummer = nr, Kundenname = "Umbenannt" }).Status);
            Assert.Equal("Anderer", api.GetKunde(andere).Kundenname);

            var abzurechnen = NeueKundenaufgabe(api, nr, true);
            NeueKundenaufgabe(api, nr, false);
            // One hour, 7:00 to 8:00 today, is logged on the billable task; the second task is not
            // billable.
            var zeit = api.ZeitNachtragen(abzurechnen.A_NR, new Zeitraum(DateTime.Today.AddHours(7), DateTime.Today.AddHours(8)), "");
            // While the customer has billable time, deletion is refused with 501, and the customer
            // and both tasks stay in place.
            var abgelehnt = api.DeleteKunde(api.GetKunde(nr));
            Assert.False(abgelehnt.Status);
            Assert.Equal(501, abgelehnt.StatusCode);
            Assert.NotNull(api.GetKunde(nr));
            Assert.Equal(2, api.GetAufgaben(nr).Count);

            // Ohne abzurechnende Zeit wird der Kunde gelöscht, auch wenn mehrere Aufgaben seine Nummer tragen.
            var ohneAbrechnung = api.GetAufgabe(abzurechnen.A_NR);
            // Turning off billing on the task that carries the time removes the only reason for
            // the refusal.
            ohneAbrechnung.AUFGABE_WIRD_ABGERECHNET = false;
            Assert.True(api.UpdateAufgabe(ohneAbrechnung).Status);
            Assert.True(api.DeleteKunde(api.GetKunde(nr)).Status);
            Assert.Null(api.GetKunde(nr));
            Assert.Empty(api.GetAufgaben(nr));
            api.Disconnect();
        }
            [Fact]
        public void KundenImport_LiestDasPlugIn_OhnePlugInFehlerAntwort()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            // The plug-in is looked up in the server's Debug build output and moved into the
            // fixture folder, so the server runs for a moment without it.
            var plugIn = Path.Combine(ServerFixture.RepoPfad, "004_AufgabenServer", "bin", "Debug", "net48", "KundenImport.dll");
            var beiseite = Path.Combine(server.Ordner, "KundenImport.dll");
            File.Move(plugIn, beiseite);
            try
            {
                // With the plug-in missing, the import request throws InvalidRequestException.
                Assert.Throws<InvalidRequestException>(() => api.GetImportKunden(""));
            }
            finally
            {
                // The plug-in goes back in the finally block, so a failed assertion does not leave
                // the server without it for the checks below and for later tests.
                File.Move(beiseite, plugIn);
            }

            var kunde = Assert.Single(api.GetImportKunden("linden"));
            Assert.Equal("10002", kunde.Kundennummer);
            Assert.Equal("Ulm", kunde.Ort);
            // An empty search returns all three import entries.
            Assert.Equal(3, api.GetImportKunden("").Count);
            api.Disconnect();
        }
    }
}
