/*
 * Exercises the server's update handling. Writing a higher version number to UpdateVersion.txt in
 * the server folder must give every administrator exactly one task titled UpdateTitel. The server
 * must also report the client version and send the client files. Anfrage sends a raw
 * ClientProtokoll and waits on the static NachrichtenQueue event for the reply with the same
 * AnfrageId; this reaches messages that AufgabenApi offers no method for, and other test classes
 * reuse it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AufgabenLibrary;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class UpdateTests
    {
        const string UpdateTitel = "Aufgabenplanung Update installieren";
        readonly ServerFixture server;

        public UpdateTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void NeuereVersion_JederAdministratorBekommtDieUpdateAufgabeEinmal()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            var zweiterAdmin = "admin" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The new employee reaches the local list only by notification, so the loop polls up
            // to 100 × 100 ms, ten seconds in all.
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = zweiterAdmin, PASSWORD = "pw", IsAdmin = true, IsActive = true });
            for (var i = 0; i < 100 && !api.MitarbeiterlisteAlle.Any(m => m.USERNAME == zweiterAdmin); i++)
                Thread.Sleep(100);
            // A second client logged in as the new administrator watches for the notification that
            // its own update task was created.
            var admin2 = ZweiterClient.Starte(server.Port, zweiterAdmin, "pw");
            var updateDatei = Path.Combine(ServerFixture.ServerOrdner, "UpdateVersion.txt");
            try
            {
                File.WriteAllText(updateDatei, "99.0.0.0");
                Assert.EndsWith(":Anlegen:" + UpdateTitel, admin2.WarteAuf("AufgabeUpdated:"));

                // Eine zweite Prüfung legt keine weitere Aufgabe an.
                var prüfungen = Prüfungen();
                File.WriteAllText(updateDatei, "99.0.0.1");
                for (var i = 0; i < 100 && Prüfungen() == prüfungen; i++)
                    Thread.Sleep(100);
                // The extra second gives the server time to create any duplicate task before the
                // counts are taken.
                Thread.Sleep(1000);
                // Each administrator must have exactly one update task assigned as editor, despite
                // the two checks.
                foreach (var admin in api.Mitarbeiterliste.GetAdmins())
                    Assert.Equal(1, api.GetMitarbeiterAufgaben(admin.USER_ID).Select().Select(r => api.GetAufgabe(Convert.ToInt64(r["A_NR"])))
                        .Count(a => a.TITEL == UpdateTitel && a.BEARBEITET_USERID == admin.USER_ID));
            }
            finally
            {
                // Removing the file in finally stops further update checks for later tests, even
                // after a failed assertion.
                File.Delete(updateDatei);
                admin2.Dispose();
                api.Disconnect();
            }
        }

        /// <summary>
        /// Counts every "Update verfügbar" in the whole server output so far.
        /// </summary>
        int Prüfungen() => System.Text.RegularExpressions.Regex.Matches(server.Ausgabe, "Update verfügbar").Count;

        [Fact]
        public void ClientUpdate_ServerNenntDieClientVersionUndSendetDieDateien()
        {
            // Der Build legt den Client in den Ordner Client neben dem Server.
            var ordner = Path.Combine(ServerFixture.ServerOrdner, "Client");
            var exe = Path.Combine(ordner, "AufgabenPlanung.exe");
            // Cutting off the folder length plus one separator leaves paths relative to the Client
            // folder; the updater's own files are excluded because the server is not expected to
            // send them.
            var erwartet = Directory.GetFiles(ordner, "*", SearchOption.AllDirectories).Select(f => f.Substring(ordner.Length + 1))
                .Where(f => f != "AufgabenUpdate.exe" && f != "AufgabenUpdate.exe.config").OrderBy(f => f);
            var api = new AufgabenApi("127.0.0.1", server.Port);
            try
            {
                var version = (ServerProtokoll<ObjectNachricht>)Anfrage(api, new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.ClientVersion)));
                // The reported version must equal the assembly version of the client executable on
                // disk.
                Assert.Equal(System.Reflection.AssemblyName.GetAssemblyName(exe).Version, version.Nachricht.Value);

                var daten = (ServerProtokoll<ClientDataNachricht>)Anfrage(api, new ClientProtokoll<ClientDataNachricht>(new ClientDataNachricht()));
                Assert.Contains("AufgabenPlanung.exe", erwartet);
                // The file names sent must match the folder listing exactly, and the executable's
                // bytes must match the file on disk.
                Assert.Equal(erwartet, daten.Nachricht.FileData.Keys.OrderBy(k => k));
                Assert.Equal(File.ReadAllBytes(exe), daten.Nachricht.FileData["AufgabenPlanung.exe"]);
            }
            finally
            {
                api.Disconnect();
            }
        }

        /// <summary>
        /// Sendet ein Protokoll wie UpdateSearch des Clients und wartet auf die Antwort mit derselben AnfrageId.
        /// </summary>
        internal static IAufgabenApiProtokoll Anfrage<T>(AufgabenApi api, ClientProtokoll<T> protokoll) where T : IClientNachricht
        {
            IAufgabenApiProtokoll antwort = null;
            var ewh = new ManualResetEvent(false);
            // The event is static and sees every reply, so the handler keeps only the one whose
            // AnfrageId matches this request.
            EventHandler<CustomEventArgs> handler = (s, e) =>
            {
                if (e.AnfrageId == protokoll.AnfrageId) { antwort = e.Nachricht; ewh.Set(); }
            };
            // Subscribing before Send means a fast reply cannot arrive unseen.
            NachrichtenQueue.NachrichtReceived += handler;
            protokoll.Send(api.ServerConnection.Connection);
            // If nothing arrives within 10 seconds the wait ends anyway and the method returns
            // null.
            ewh.WaitOne(10000);
            NachrichtenQueue.NachrichtReceived -= handler;
            return antwort;
        }
    }
}
