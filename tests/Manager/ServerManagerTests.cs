/*
 * Tests the server manager against the server's build folder. Settings it saves must be what a new
 * ServerConfiguration reads, a reset print template must reach a client, and the firewall rule
 * must follow the configured port. Each test creates the manager form in a new AppDomain, calls it
 * across the domain boundary and unloads the domain when done. A second domain with the same
 * registry folder then reads the settings the way the server does.
 */
using System;
using System.IO;
using System.Resources;
using AufgabenLibrary;
using AufgabenLibrary.ServerLibrary.ServerConfig;
using AufgabenServerManager;
using Xunit;

namespace AufgabenTests.Manager
{
    /// <summary>
    /// Der ServerManager läuft wie installiert im Ordner des Servers, je Test in einer eigenen AppDomain mit eigenem
    /// Registry-Ordner: MONO_REGISTRY_PATH gilt in einer AppDomain ab ihrem ersten Registry-Zugriff, die Registry der Maschine bleibt unberührt.
    /// </summary>
    [Collection("Server")]
    public class ServerManagerTests
    {
        static readonly string serverOrdner = Path.Combine(ServerFixture.RepoPfad, "004_AufgabenServer", "bin", "Debug", "net48");
        readonly ServerFixture server;
        readonly string registry;

        public ServerManagerTests(ServerFixture server)
        {
            this.server = server;
            // xUnit builds a new instance for each test, so each test gets its own registry folder
            // under the fixture folder, shared by its manager domain and its reading domain.
            registry = Path.Combine(server.Ordner, "manager-registry-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Sets MONO_REGISTRY_PATH only while the domain is created and erstZugriff makes its first
        /// registry access, then restores the previous value so the rest of the process keeps its
        /// registry.
        /// </summary>
        AppDomain MitEigenerRegistry(AppDomainSetup setup, Action<AppDomain> erstZugriff)
        {
            var alt = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            try
            {
                var domain = AppDomain.CreateDomain("Manager" + Guid.NewGuid(), null, setup);
                erstZugriff(domain);
                return domain;
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", alt);
            }
        }

        ServerManager_Form StarteManager(out AppDomain domain)
        {
            ServerManager_Form manager = null;
            // The form is created inside the new domain from the AufgabenServerManager assembly;
            // since a Form is a MarshalByRefObject, the caller gets a proxy and every call runs in
            // that domain.
            domain = MitEigenerRegistry(new AppDomainSetup { ApplicationBase = serverOrdner },
                d => manager = (ServerManager_Form)d.CreateInstanceAndUnwrap("AufgabenServerManager", typeof(ServerManager_Form).FullName));
            return manager;
        }

        /// <summary>
        /// Runs inside the reading domain and returns port, last working day and SMTP password as
        /// one string through domain data, because the configuration object itself stays in that
        /// domain.
        /// </summary>
        static void LiesWieDerServer()
        {
            var k = new ServerConfiguration().ServerKonfiguration;
            AppDomain.CurrentDomain.SetData("gelesen", $"{k.ServerPort}|{k.LetzterArbeitsTag}|{k.SMTP_PASSWORT}");
        }

        [Fact]
        public void GeänderteEinstellungen_LiestEineNeueServerConfiguration()
        {
            var manager = StarteManager(out var domain);
            manager.SpeichereEinstellung("ServerPort", "23456");
            Assert.False(manager.SpeichereEinstellung("ServerPort", "zehn")); // abgelehnt, der Manager läuft weiter
            manager.SpeichereEinstellung("SMTP_PASSWORT", "geheim");
            manager.SpeichereLetztenArbeitstag(TagDerWoche.Donnerstag);
            AppDomain.Unload(domain); // schreibt die Registry wie das Beenden des Managers

            // The reading domain uses the test's own setup but the same registry folder, so it
            // sees 23456, Thursday for TagDerWoche.Donnerstag, and the password.
            var server = MitEigenerRegistry(AppDomain.CurrentDomain.SetupInformation, d => d.DoCallBack(LiesWieDerServer));
            Assert.Equal("23456|Thursday|geheim", server.GetData("gelesen"));
            AppDomain.Unload(server);
        }

        [Fact]
        public void ZurückgesetzteVorlage_BekommtDerClient()
        {
            var typ = DruckvorlageType.AuswertungAufgabe;
            // A broken template in the server's folder is reset by the manager. The client's local
            // copy is then dated back, so PrüfeDruckVorlage fetches the server's version, which
            // must equal the built-in resource.
            File.WriteAllText(Path.Combine(serverOrdner, "Druckvorlagen", typ + ".lst"), "kaputt");
            StarteManager(out var domain).SetzeVorlageZurück(typ);
            AppDomain.Unload(domain);

            Druckvorlagen.SchreibeDruckVorlage(typ, new Druckvorlage("alt", null, null, new DateTime(2000, 1, 1)));
            var api = new AufgabenApi("127.0.0.1", server.Port);
            api.PrüfeDruckVorlage(Druckvorlagen.GetVorlageDateTime(typ), typ);
            api.Disconnect();

            var standard = new ResourceManager("AufgabenLibrary.Properties.Resources", typeof(Druckvorlagen).Assembly).GetString(typ + "Lst");
            Assert.Equal(standard, Druckvorlagen.GetDruckvorlage(typ).Lst);
        }

        [Fact]
        public void FirewallRegel_WirdHinzugefügtUndEntfernt()
        {
            var manager = StarteManager(out var domain);
            // Adding the rule twice must not fail. After a port change the old rule no longer
            // counts, and adding again creates the rule for the new port.
            manager.FirewallRegelHinzufügen();
            manager.FirewallRegelHinzufügen();
            Assert.True(manager.FirewallRegelVorhanden());
            manager.SpeichereEinstellung("ServerPort", "23457"); // die Regel gilt für den alten Port
            Assert.False(manager.FirewallRegelVorhanden());
            manager.FirewallRegelHinzufügen();
            Assert.True(manager.FirewallRegelVorhanden());
            manager.FirewallRegelEntfernen();
            Assert.False(manager.FirewallRegelVorhanden());
            AppDomain.Unload(domain);
        }
    }
}
