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
                var serverLst = Path.Combine(ServerFixture.ServerOrdner, "Druckvorlagen", type + ".lst");

                // Der Client ist älter: er bekommt die Vorlage des Servers mit deren Datum.
                Druckvorlagen.SchreibeDruckVorlage(type, new Druckvorlage("alt", new byte[] { 1 }, new byte[] { 2 }, new DateTime(2000, 1, 1)));
                api.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(type), type);
                Assert.Equal(File.ReadAllText(serverLst), Druckvorlagen.GetDruckvorlage(type).Lst);
                Assert.Equal(File.GetLastWriteTimeUtc(serverLst), Druckvorlagen.GetVorlageDateTime(type));

                // Der Client ist neuer: der Server übernimmt seine Vorlage mit deren Datum.
                var neu = new Druckvorlage("neu " + Guid.NewGuid(), new byte[] { 3 }, new byte[] { 4 }, DateTime.UtcNow.AddSeconds(1));
                Druckvorlagen.SchreibeDruckVorlage(type, neu);
                api.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(type), type);
                for (var i = 0; i < 50 && File.ReadAllText(serverLst) != neu.Lst; i++)
                    Thread.Sleep(100);
                Assert.Equal(neu.Lst, File.ReadAllText(serverLst));
                Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(Path.ChangeExtension(serverLst, ".lsp")));
                Assert.Equal(Druckvorlagen.GetVorlageDateTime(type), File.GetLastWriteTimeUtc(serverLst));
            }
            api.Disconnect();
        }
    }
}
