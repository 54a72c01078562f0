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
            api.CreateMitarbeiter(new Mitarbeiter { USERNAME = zweiterAdmin, PASSWORD = "pw", IsAdmin = true, IsActive = true });
            for (var i = 0; i < 100 && !api.MitarbeiterlisteAlle.Any(m => m.USERNAME == zweiterAdmin); i++)
                Thread.Sleep(100);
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
                Thread.Sleep(1000);
                foreach (var admin in api.Mitarbeiterliste.GetAdmins())
                    Assert.Equal(1, api.GetMitarbeiterAufgaben(admin.USER_ID).Select().Select(r => api.GetAufgabe(Convert.ToInt64(r["A_NR"])))
                        .Count(a => a.TITEL == UpdateTitel && a.BEARBEITET_USERID == admin.USER_ID));
            }
            finally
            {
                File.Delete(updateDatei);
                admin2.Dispose();
                api.Disconnect();
            }
        }

        int Prüfungen() => System.Text.RegularExpressions.Regex.Matches(server.Ausgabe, "Update verfügbar").Count;

        [Fact]
        public void ClientUpdate_ServerNenntDieClientVersionUndSendetDieDateien()
        {
            var ordner = Path.Combine(ServerFixture.ServerOrdner, "Client");
            Directory.CreateDirectory(Path.Combine(ordner, "de"));
            File.Copy(typeof(AufgabenApi).Assembly.Location, Path.Combine(ordner, "AufgabenPlanung.exe"), true);
            File.WriteAllText(Path.Combine(ordner, "de", "Hilfe.txt"), "Hilfe");
            File.WriteAllText(Path.Combine(ordner, "AufgabenUpdate.exe"), "bleibt beim Server");
            var api = new AufgabenApi("127.0.0.1", server.Port);
            try
            {
                var version = (ServerProtokoll<ObjectNachricht>)Anfrage(api, new ClientProtokoll<ObjectNachricht>(new ObjectNachricht(ObjectNachricht.ObjektType.ClientVersion)));
                Assert.Equal(new Version(2, 0, 0, 0), version.Nachricht.Value);

                var daten = (ServerProtokoll<ClientDataNachricht>)Anfrage(api, new ClientProtokoll<ClientDataNachricht>(new ClientDataNachricht()));
                Assert.Equal(new[] { "AufgabenPlanung.exe", Path.Combine("de", "Hilfe.txt") }, daten.Nachricht.FileData.Keys.OrderBy(k => k));
                Assert.Equal(File.ReadAllBytes(typeof(AufgabenApi).Assembly.Location), daten.Nachricht.FileData["AufgabenPlanung.exe"]);
            }
            finally
            {
                api.Disconnect();
                Directory.Delete(ordner, true);
            }
        }

        /// <summary>
        /// Sendet ein Protokoll wie UpdateSearch des Clients und wartet auf die Antwort mit derselben AnfrageId.
        /// </summary>
        static IAufgabenApiProtokoll Anfrage<T>(AufgabenApi api, ClientProtokoll<T> protokoll) where T : IClientNachricht
        {
            IAufgabenApiProtokoll antwort = null;
            var ewh = new ManualResetEvent(false);
            EventHandler<CustomEventArgs> handler = (s, e) =>
            {
                if (e.AnfrageId == protokoll.AnfrageId) { antwort = e.Nachricht; ewh.Set(); }
            };
            NachrichtenQueue.NachrichtReceived += handler;
            protokoll.Send(api.ServerConnection.Connection);
            ewh.WaitOne(10000);
            NachrichtenQueue.NachrichtReceived -= handler;
            return antwort;
        }
    }
}
