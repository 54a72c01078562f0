/*
 * Tests library rules in isolation or against minimal socket peers. These cover Crypter round
 * trips, ServerConnection against peers that stay silent or never accept, an error reply that
 * becomes an exception, the hex hash helper, and id and name lookups in the employee and group
 * collections. The socket tests use loopback listeners on port 0, so the system picks a free port.
 * Every wait is bounded by a timeout, so a hanging client makes the test fail instead of blocking
 * it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AufgabenLibrary;
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using Xunit;

namespace AufgabenTests.Library
{
    public class LibraryRegelnTests
    {
        /// <summary>
        /// Builds employees with a fixed id, name, online flag and group ids for the collection
        /// tests.
        /// </summary>
        class TestMitarbeiter : Mitarbeiter
        {
            public TestMitarbeiter(int id, string name, bool online, params int[] gruppen)
            {
                USER_ID = id;
                USERNAME = name;
                IsOnline = online;
                GruppenMitgliedschaften.AddRange(gruppen);
            }
        }

        class TestGruppe : Arbeitsgruppe
        {
            public TestGruppe(int id, string name)
            {
                GRUPPEN_ID = id;
                GRUPPEN_NAME = name;
            }
        }

        [Fact]
        public void Crypter_EntschluesseltWasEsVerschluesselt_UndLiefertLeerBeiFalscherEingabe()
        {
            // Two encryptions of the same text differ, yet both decrypt correctly. Text that is
            // not Base64 and a ciphertext cut to 24 characters both decrypt to an empty string
            // instead of throwing.
            var geheim = Crypter.Encrypt("Passwört 123");

            Assert.NotEqual("Passwört 123", geheim);
            Assert.Equal("Passwört 123", Crypter.Decrypt(geheim));
            Assert.NotEqual(geheim, Crypter.Encrypt("Passwört 123"));
            Assert.Equal("", Crypter.Decrypt("kein base64!"));
            Assert.Equal("", Crypter.Decrypt(geheim.Substring(0, 24)));
        }

        [Fact]
        public void Connect_OhneAntwortAufDieProtokollabfrage_SchliesstDieVerbindung()
        {
            // This listener accepts but never answers, so Connect with a 500 ms timeout must give
            // up on the protocol query with InvalidVersionException.
            var stumm = new TcpListener(IPAddress.Loopback, 0);
            stumm.Start();
            var port = ((IPEndPoint)stumm.LocalEndpoint).Port;

            Assert.Throws<InvalidVersionException>(() => new ServerConnection().Connect("127.0.0.1", port, 500));
            // Reading until Receive returns 0 shows that the client closed its side. The 5 s
            // receive timeout makes a socket left open fail with an exception instead of hanging.
            using (var gegenstelle = stumm.AcceptSocket())
            {
                gegenstelle.ReceiveTimeout = 5000;
                var puffer = new byte[4096];
                while (gegenstelle.Receive(puffer) > 0) { }
            }
            stumm.Stop();
        }

        [Fact]
        public async Task Connect_AnEineIpOhneAntwort_HaeltDenTimeoutEin()
        {
            // Die Warteschlange des Listeners ist mit einer Verbindung voll: weitere Verbindungsaufbauten bleiben unbeantwortet.
            var voll = new TcpListener(IPAddress.Loopback, 0);
            voll.Start(0);
            var port = ((IPEndPoint)voll.LocalEndpoint).Port;
            using (var erster = new TcpClient())
            {
                erster.Connect(IPAddress.Loopback, port);
                var verbinden = Task.Run(() => new ServerConnection().Connect("127.0.0.1", port, 500));
                // The 10 s delay only bounds the test: Connect must finish well within it and
                // report failure by returning false rather than throwing.
                Assert.True(await Task.WhenAny(verbinden, Task.Delay(10000)) == verbinden, "Connect wartet über den Timeout hinaus");
                Assert.False(await verbinden);
            }
            voll.Stop();
        }

        [Fact]
        public async Task Anfrage_MitOperationFailedAntwort_WirftInvalidRequestException()
        {
            // Eine Gegenstelle, die die Protokollabfrage beantwortet und jede weitere Anfrage (hier die Einstellungen, die Connect lädt) mit OperationFailedNachricht.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The constructor connects and sends its first requests, so the failure has to come
            // out of constructing AufgabenApi.
            var verbinden = Task.Run(() => new AufgabenApi("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port));
            using (var socket = listener.AcceptSocket())
            {
                // The fake peer collects characters up to Delimiter, deserializes each complete
                // message and answers with the request's AnfrageId so the client can match the
                // reply. It stops when Read no longer returns a positive value.
                _ = Task.Run(() =>
                {
                    var leser = new StreamReader(new NetworkStream(socket), Encoding.UTF8);
                    var text = new StringBuilder();
                    int zeichen;
                    while ((zeichen = leser.Read()) > 0)
                    {
                        if (zeichen != GlobaleVariabeln.Delimiter)
                        {
                            text.Append((char)zeichen);
                            continue;
                        }
                        var anfrage = (IAufgabenApiProtokoll)NachrichtenSerializer.DeserializeObject(text.ToString());
                        text.Clear();
                        if (anfrage is ClientProtokoll<ProtokollNachricht>)
                            new ServerProtokoll<ProtokollNachricht>(new ProtokollNachricht(), anfrage.AnfrageId).Send(socket);
                        else
                            new ServerProtokoll<OperationFailedNachricht>(new OperationFailedNachricht(null, new Exception("nicht möglich")), anfrage.AnfrageId).Send(socket);
                    }
                });

                Assert.True(await Task.WhenAny(verbinden, Task.Delay(10000)) == verbinden, "Die Anfrage wartet trotz Fehlerantwort");
                // The OperationFailed reply must come out of the waiting call as
                // InvalidRequestException.
                await Assert.ThrowsAsync<InvalidRequestException>(() => verbinden);
            }
            listener.Stop();
        }

        [Fact]
        public void GetSHA1_IstKleingeschriebenesHex()
        {
            // The expected value is a fixed 40-character lowercase hex string.
            Assert.Equal("d033e22ae348aeb5660fc2140aec35850c4da997", Hilfsklassen.GetSHA1("admin"));
        }

        [Fact]
        public void MitarbeiterCollection_SuchtNachIdUndName_NichtNachPosition()
        {
            // Ids 7, 3 and 0 are not positions: liste[3] finds anna by id, and liste[1] is null
            // even though the list has three entries.
            var liste = new MitarbeiterCollection(new Mitarbeiter[]
            {
                new TestMitarbeiter(7, "admin", true, 1),
                new TestMitarbeiter(3, "anna", false, 1, 2),
                new TestMitarbeiter(0, "bert", true, 2),
            });

            Assert.Equal("anna", liste[3].USERNAME);
            Assert.Null(liste[1]);
            Assert.Equal(7, liste["admin"].USER_ID);
            Assert.True(liste.IstOnline("bert"));
            // IstOnline takes a name or an id; anna is offline, and an unknown name gives false
            // instead of an exception.
            Assert.False(liste.IstOnline(3));
            Assert.False(liste.IstOnline("niemand"));
            // Without arguments the result is anna and bert. Group 2 gives both of its members,
            // and group 1 with nurOnline gives admin only.
            Assert.Equal(new[] { "anna", "bert" }, liste.GetMitarbeiter().Select(m => m.USERNAME));
            Assert.Equal(new[] { "anna", "bert" }, liste.GetMitarbeiter(2).Select(m => m.USERNAME));
            Assert.Equal(new[] { "admin" }, liste.GetMitarbeiter(1, nurOnline: true).Select(m => m.USERNAME));

            // RemoveId removes by id, which leaves two entries.
            liste.RemoveId(3);
            Assert.False(liste.Contains(3));
            Assert.Equal(2, liste.Count);
        }

        [Fact]
        public void ArbeitsgruppeCollection_SuchtNachIdUndName()
        {
            // As with employees, the indexer takes the ids 5 and 2, not positions, so index 1 is
            // null.
            var gruppen = new ArbeitsgruppeCollection(new Arbeitsgruppe[] { new TestGruppe(5, "Technik"), new TestGruppe(2, "Vertrieb") });

            Assert.Equal("Vertrieb", gruppen[2].GRUPPEN_NAME);
            Assert.Null(gruppen[1]);
            Assert.Equal(5, gruppen["Technik"].GRUPPEN_ID);
            Assert.True(gruppen.Contains(5));
            Assert.False(gruppen.Contains("Einkauf"));
        }
    }
}
