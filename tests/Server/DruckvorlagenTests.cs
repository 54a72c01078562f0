/*
 * Checks that PrüfeDruckVorlage makes the side with the older print template take the newer one,
 * for every DruckvorlageType. Each pass first makes the client the newer side and watches the
 * server's files change. It then removes the client's files and expects the server's template to
 * come back.
 */
using System;
using System.IO;
using System.Threading;
using AufgabenLibrary;
using Xunit;

namespace AufgabenTests.Server
{
    [Collection("Server")]
    public class DruckvorlagenTests
    {
        readonly ServerFixture server;

        public DruckvorlagenTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void PrüfeDruckVorlage_DieÄltereSeiteÜbernimmtDieNeuere()
        {
            var api = new AufgabenApi("127.0.0.1", server.Port);
            Assert.True(api.Login("admin", "admin"));
            foreach (DruckvorlageType type in Enum.GetValues(typeof(DruckvorlageType)))
            {
                // The server keeps each template as a type.lst file with sibling files such as
                // .lsp in its Druckvorlagen folder.
                var serverLst = Path.Combine(ServerFixture.ServerOrdner, "Druckvorlagen", type + ".lst");

                // Der Client ist neuer: der Server übernimmt seine Vorlage mit deren Datum.
                var neu = new Druckvorlage("neu " + Guid.NewGuid(), new byte[] { 3 }, new byte[] { 4 }, File.GetLastWriteTimeUtc(serverLst).AddSeconds(1));
                Druckvorlagen.SchreibeDruckVorlage(type, neu);
                api.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(type), type);
                // The file is polled up to 50 times at 100 ms intervals, about five seconds in
                // all, until the server has written the new text.
                for (var i = 0; i < 50 && File.ReadAllText(serverLst) != neu.Lst; i++)
                    Thread.Sleep(100);
                Assert.Equal(neu.Lst, File.ReadAllText(serverLst));
                // The first byte array of the template is stored in the server's .lsp file.
                Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(Path.ChangeExtension(serverLst, ".lsp")));
                // The server's file takes over the client's date rather than the time of writing.
                Assert.Equal(Druckvorlagen.GetVorlageDateTime(type), File.GetLastWriteTimeUtc(serverLst));

                // Ein Client ohne Vorlage legt den Standard als ältere Seite an und bekommt die Vorlage des Servers.
                foreach (var pfad in Directory.GetFiles(Druckvorlagen.Verzeichnis, type + ".*"))
                    File.Delete(pfad);
                api.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(type), type);
                // The client now holds the server's template, including the second byte array, and
                // its date equals the server file's write time.
                Assert.Equal(neu.Lst, Druckvorlagen.GetDruckvorlage(type).Lst);
                Assert.Equal(new byte[] { 4 }, Druckvorlagen.GetDruckvorlage(type).Lsv);
                Assert.Equal(File.GetLastWriteTimeUtc(serverLst), Druckvorlagen.GetVorlageDateTime(type));
            }
            api.Disconnect();
        }
    }
}
